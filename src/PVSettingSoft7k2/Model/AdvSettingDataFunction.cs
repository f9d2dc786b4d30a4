/*
 * Decodes reply frames for the advanced settings screen into the shared record
 * AdvancedActivity._AdvData[0] and its static byte buffers. Register data starts at byte 3, two
 * bytes per register with the high byte first, so each method must get the frame of its own
 * request; a shorter frame throws IndexOutOfRangeException.
 */
using System;
using System.Text;

namespace PVSettingSoft7k2.Model
{
    class AdvSettingDataFunction
    {
        public void _AdvReadRequest1(byte[] data)
        {
            AdvancedActivity._AdvData[0]._BitSelect1 = data[3];
            AdvancedActivity._BitSelect1Tmp = new byte[2] { data[3], data[4] };
        }
        public void _AdvReadRequest2(byte[] data)
        {
            AdvancedActivity._AdvData[0]._BitSelect2 = data[3];
            AdvancedActivity._BitSelect2Tmp = new byte[2] { data[3], data[4] };
        }
        public void _AdvReadRequest3(byte[] data)
        {
            AdvancedActivity._AdvData[0]._readKWLimit = Convert.ToDouble(data[3] * 256 + data[4]);
        }
        public void _AdvReadRequest4(byte[] data)
        {
            // Two registers are joined as one 32-bit count. The cast to long lets the product go
            // past int range: bytes 00 01 00 02 give 1*65536+2 = 65538.
            long kwh = (long)(data[3] * 256 + data[4]) * 65536 + data[5] * 256 + data[6];
            AdvancedActivity._AdvData[0]._readKWH = kwh.ToString();
        }
        public void _AdvReadRequest5(byte[] data)
        {
            AdvancedActivity._AdvData[0]._readOVR = new byte[2] { data[3], data[4] };
            // When data[2] is 4, the second register at bytes 5-6 is also decoded; otherwise
            // _readScanBetween keeps its old value.
            if (data[2] == 0x04)
            {
                AdvancedActivity._AdvData[0]._readScanBetween = (data[5] * 256 + data[6]).ToString();
            }
        }
        public void _AdvReadRequest6(byte[] data)
        {
            AdvancedActivity._AdvData[0]._readModelName = Encoding.ASCII.GetString(data, 3, 10);
        }
        public void _AdvReadRequest7(byte[] data)
        {
            AdvancedActivity._AdvData[0]._readCompenyName = Encoding.ASCII.GetString(data, 3, 10);
        }
        public void _AdvReadRequest8(byte[] data)
        {
            AdvancedActivity._AdvData[0]._readMachineNumber = Encoding.ASCII.GetString(data, 3, 8);
        }
        public void _AdvReadRequest9(byte[] data)
        {
            // This appends to the text set by _AdvReadRequest8, so it must run after it.
            AdvancedActivity._AdvData[0]._readMachineNumber += Encoding.ASCII.GetString(data, 3, 10);
        }
        public void _AdvReadRequest10(byte[] data)
        {
            AdvancedActivity._AdvData[0]._readVpset = (data[3] * 256 + data[4]).ToString();
        }
        public void _AdvReadRequest11(byte[] data)
        {
            // The short cast reads the register as signed, so 0xFFFF gives -1.
            AdvancedActivity._AdvData[0]._readK2 = ((short)(data[3] * 256 + data[4])).ToString();
        }
        public void _AdvReadRequest12(byte[] data)
        {
            AdvancedActivity._AdvData[0]._readC09F = data[4].ToString();
        }
    }
}
