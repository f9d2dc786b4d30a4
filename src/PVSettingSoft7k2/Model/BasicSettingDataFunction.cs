/*
 * Decodes reply frames for the basic settings screen into the shared record
 * BasicActivity._BasicData[0]. Registers are read from byte 3 on, high byte first, and most values
 * are kept as display strings. Text fields are ASCII with their NUL padding removed. A frame
 * shorter than the bytes a method reads throws IndexOutOfRangeException.
 */
using System;
using System.Text;
using PVSettingSoft7k2.Model;

namespace PVSettingSoft7k2.Model
{
    class BasicSettingDataFunction
    {
        public void _basicReadRequest1(byte[] data)     //C080-C081
        {
            // Shows the low byte plus one, so 0 gives "1".
            BasicActivity._BasicData[0]._BasicReadID = (data[4] + 1).ToString();
        }
        public void _basicReadRequest2(byte[] data)     //C0B2-C0B6
        {
            BasicActivity._BasicData[0]._BasicReadModelName = Encoding.ASCII.GetString(data, 3, 10).Replace("\0", "");
        }
        public void _basicReadRequest3(byte[] data)     //C0BC-C0BF
        {
            BasicActivity._BasicData[0]._BasicReadDSPVersion = Encoding.ASCII.GetString(data, 3, 8).Replace("\0", "");
        }
        public void _basicReadRequest4(byte[] data)     //C0B7-C0BB
        {
            BasicActivity._BasicData[0]._BasicReadCompenyName = Encoding.ASCII.GetString(data, 3, 10).Replace("\0", "");
        }
        public void _basicReadRequest5(byte[] data)     //C0CC-C0CF
        {
            // This starts the machine number that _basicReadRequest6 then extends, so the two must
            // run in this order.
            BasicActivity._BasicData[0]._BasicReadMachNumber = Encoding.ASCII.GetString(data, 3, 8).Replace("\0", "");
        }
        public void _basicReadRequest6(byte[] data)     //C0D0-C0D4
        {
            BasicActivity._BasicData[0]._BasicReadMachNumber += Encoding.ASCII.GetString(data, 3, 10).Replace("\0", "");
        }
        public void _basicReadRequest7(byte[] data)     //C089-C08E
        {
            // The first two registers are kept both as text and as int, and bytes 7-10 are
            // skipped.
            BasicActivity._BasicData[0]._BasicReadOPV = (data[3] * 256 + data[4]).ToString();
            BasicActivity._BasicData[0]._BasicReadOLV = data[3] * 256 + data[4];
            BasicActivity._BasicData[0]._BasicReadUPV = (data[5] * 256 + data[6]).ToString();
            BasicActivity._BasicData[0]._BasicReadULV = data[5] * 256 + data[6];
            // The register is divided by 60 and shown with one decimal, using the current
            // culture's separator: 90 gives 1.5 and 100 gives 1.7.
            BasicActivity._BasicData[0]._BasicReadOVTT = ((float)(data[11] * 256 + data[12]) / 60).ToString("0.0");
            BasicActivity._BasicData[0]._BasicReadUVTT = ((float)(data[13] * 256 + data[14]) / 60).ToString("0.0");
        }
        public void _basicReadRequest8(byte[] data)     //C098
        {
            BasicActivity._BasicData[0]._BasicReadVpset = (data[3] * 256 + data[4]).ToString();
        }
        public void _basicReadRequest9(byte[] data)     //C092-C095
        {
            // These registers are in tenths, so 605 becomes "60.5" and 600 becomes "60", since
            // double.ToString drops a zero fraction.
            double data1 = Convert.ToDouble(data[3] * 256 + data[4]);
            double data2 = Convert.ToDouble(data[5] * 256 + data[6]);
            BasicActivity._BasicData[0]._BasicReadOF = (data1 / 10).ToString();
            BasicActivity._BasicData[0]._BasicReadUF = (data2 / 10).ToString();
            BasicActivity._BasicData[0]._BasicReadOFTT = ((float)(data[7] * 256 + data[8]) / 60).ToString("0.0");
            BasicActivity._BasicData[0]._BasicReadUFTT = ((float)(data[9] * 256 + data[10]) / 60).ToString("0.0");
        }
        public void _basicReadRequest10(byte[] data)     //C085
        {
            BasicActivity._BasicData[0]._BasicReadRetryTime = (data[3] * 256 + data[4]).ToString();
        }
        public void _basicReadRequest11(byte[] data)     //A806-A809
        {
            // Two 4-byte strings, one from bytes 3-6 and the next from bytes 7-10.
            BasicActivity._BasicData[0]._BasicMCUVersion = Encoding.ASCII.GetString(data, 3, 4).Replace("\0", "");
            BasicActivity._BasicData[0]._BasicLCDVersion = Encoding.ASCII.GetString(data, 7, 4).Replace("\0", "");
        }
        public void _basicReadRequest12(byte[] data)     //C0C8 PV輸入模式
        {
            // A value of 0 picks the first label, and any other value picks the second.
            BasicActivity._BasicData[0]._BasicReadPVInputMode = (data[3] * 256 + data[4]) == 0 ? "獨立" : "並聯";
        }
        public void _basicReadRequest13(byte[] data)     //C09F
        {
            // Only the low byte of the register is used.
            BasicActivity._BasicData[0]._BasicReadC09F = data[4].ToString();
        }
    }
}
