/*
 * Holds the country-specific protection settings for one device. Read properties carry values
 * already decoded for display, Write properties carry two-byte fields as raw bytes, and separate
 * decode steps fill the object piecewise.
 */
using System;
namespace PVSettingSoft7k2.Model
{
	public class CountrySettingData
	{
        /// <summary>
        /// Must already hold an array of at least two elements before a country-code frame is
        /// decoded. The decoder writes indexes 0 and 1 in place, and it fails on null or on a
        /// shorter array.
        /// </summary>
        public byte[] _CountryCountryCode { get; set; }
        public String _CountryReadID { get; set; }
        public String _CountryC09F { get; set; }
        public String _CountryReadOverVoltL1 { get; set; }
        public String _CountryReadOverVoltL2 { get; set; }
        public String _CountryReadOverVoltL1DT { get; set; }
        public String _CountryReadOverVoltL2DT { get; set; }
        public String _CountryReadUnderVoltL1 { get; set; }
        public String _CountryReadUnderVoltL2 { get; set; }
        public String _CountryReadUnderVoltL1DT { get; set; }
        public String _CountryReadUnderVoltL2DT { get; set; }
        public String _CountryReadOverFreq50Hz { get; set; }
        public String _CountryReadOverFreq60Hz { get; set; }
        public String _CountryReadUnderFreq50Hz { get; set; }
        public String _CountryReadUnderFreq60Hz { get; set; }
        public String _CountryReadOverFreqDT { get; set; }
        public String _CountryReadUnderFreqDT { get; set; }
        public String _CountryReadRetryTime { get; set; }
        /// <summary>
        /// Unlike the other Read values, this one is kept as an integer: the big-endian 16-bit
        /// value from the frame. For example, bytes 0x01 0xF4 give 500.
        /// </summary>
        public int _CountryReadeVpset { get; set; }
        /// <summary>
        /// The decoder also fills some Write arrays (the L2 voltages, the L2 delay times and the
        /// 50Hz frequencies) straight from frame bytes. Those arrays can therefore hold the
        /// device's current two bytes before any write is built.
        /// </summary>
        public byte[] _CountryWriteID { get; set; }
        public byte[] _CountryWriteC09F { get; set; }
        public byte[] _CountryWriteOverVoltL1 { get; set; }
        public byte[] _CountryWriteOverVoltL2 { get; set; }
        public byte[] _CountryWriteOverVoltL1DT { get; set; }
        public byte[] _CountryWriteOverVoltL2DT { get; set; }
        public byte[] _CountryWriteUnderVoltL1 { get; set; }
        public byte[] _CountryWriteUnderVoltL2 { get; set; }
        public byte[] _CountryWriteUnderVoltL1DT { get; set; }
        public byte[] _CountryWriteUnderVoltL2DT { get; set; }
        public byte[] _CountryWriteOverFreq50Hz { get; set; }
        public byte[] _CountryWriteOverFreq60Hz { get; set; }
        public byte[] _CountryWriteUnderFreq50Hz { get; set; }
        public byte[] _CountryWriteUnderFreq60Hz { get; set; }
        public byte[] _CountryWriteOverFreqDT { get; set; }
        public byte[] _CountryWriteUnderFreqDT { get; set; }
        public byte[] _CountryWriteRetryTime { get; set; }
        public byte[] _CountryWriteVpset { get; set; }

    }
}
