/*
 * Decodes numbered country-setting response frames into the shared
 * CountryActivity._CountryData[0], one method per frame. Payload bytes start at index 3, and byte
 * pairs combine big-endian as high*256+low. Each method overwrites only its own fields, so call
 * order does not matter, but element 0 must already exist and each frame must be long enough for
 * the highest index read.
 */
using System;
using Android.Widget;
using Android.App;
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Java.Util;
using Android.Content;
using Android.OS;
using PVSettingSoft7k2.Model;

namespace PVSettingSoft7k2.Model
{
    class CountrySettingDataFunction
    {
        public void _CountryReadRequest1(byte[] data)
        {
            // Copies into the existing array instead of replacing it, so _CountryCountryCode must
            // already be allocated.
            CountryActivity._CountryData[0]._CountryCountryCode[0] = data[3];
            CountryActivity._CountryData[0]._CountryCountryCode[1] = data[4];
        }
        public void _CountryReadRequest2(byte[] data)
        {
            CountryActivity._CountryData[0]._CountryWriteOverVoltL2 = new byte[2] { data[3], data[4] };
            CountryActivity._CountryData[0]._CountryReadOverVoltL1 = (data[5] * 256 + data[6]).ToString();
            CountryActivity._CountryData[0]._CountryReadUnderVoltL1 = (data[7] * 256 + data[8]).ToString();
            CountryActivity._CountryData[0]._CountryWriteUnderVoltL2 = new byte[2] { data[9], data[10] };
            CountryActivity._CountryData[0]._CountryWriteOverVoltL2DT = new byte[2] { data[11], data[12] };
            // Delay times are divided by 60 and shown with one decimal. For example, bytes 0x01
            // 0x2C give 300, which becomes "5.0" in the current culture's format.
            CountryActivity._CountryData[0]._CountryReadOverVoltL1DT = ((float)(data[13] * 256 + data[14]) / 60).ToString("0.0");
            CountryActivity._CountryData[0]._CountryReadUnderVoltL1DT = ((float)(data[15] * 256 + data[16]) / 60).ToString("0.0");
        }
        public void _CountryReadRequest3(byte[] data)
        {
            CountryActivity._CountryData[0]._CountryWriteUnderVoltL2DT = new byte[2] { data[3], data[4] };
            CountryActivity._CountryData[0]._CountryWriteOverFreq50Hz = new byte[2] { data[5], data[6] };
            CountryActivity._CountryData[0]._CountryWriteUnderFreq50Hz = new byte[2] { data[7], data[8] };
        }
        public void _CountryReadRequest4(byte[] data)
        {
            double data1 = Convert.ToDouble(data[3] * 256 + data[4]);
            double data2 = Convert.ToDouble(data[5] * 256 + data[6]);
            // Frequencies arrive in tenths: bytes 0x02 0x5B give 603, stored as "60.3".
            CountryActivity._CountryData[0]._CountryReadOverFreq60Hz = (data1 / 10).ToString();
            CountryActivity._CountryData[0]._CountryReadUnderFreq60Hz = (data2 / 10).ToString();
            CountryActivity._CountryData[0]._CountryReadOverFreqDT = ((float)(data[7] * 256 + data[8]) / 60).ToString("0.0");
            CountryActivity._CountryData[0]._CountryReadUnderFreqDT = ((float)(data[9] * 256 + data[10]) / 60).ToString("0.0");
        }
        public void _CountryReadRequest5(byte[] data)
        {
            CountryActivity._CountryData[0]._CountryReadRetryTime = (data[3] * 256 + data[4]).ToString();
        }
        public void _CountryReadRequest6(byte[] data)
        {
            // Stores one more than the raw byte, so a raw 0 shows as "1"; data[3] is ignored.
            CountryActivity._CountryData[0]._CountryReadID = (data[4] + 1).ToString();
        }
        public void _CountryReadRequest7(byte[] data)
        {
            // Only the byte at index 4 is used.
            CountryActivity._CountryData[0]._CountryC09F = data[4].ToString();
        }
        public void _CountryReadRequest8(byte[] data)
        {
            CountryActivity._CountryData[0]._CountryReadeVpset = data[3] * 256 + data[4];
        }
    }
}
