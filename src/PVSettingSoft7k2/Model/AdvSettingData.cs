/*
 * Holds one snapshot of advanced settings as plain auto-properties with no logic. Values read back
 * are kept as text, a double or byte arrays, and values to be sent are kept as raw byte arrays.
 */
using System;
namespace PVSettingSoft7k2.Model
{
	public class AdvSettingData
	{
        /// <summary>
        /// The two bit-select bytes default to 0 and the double to 0.0. Every string and array
        /// property below stays null until something assigns it.
        /// </summary>
        public byte _BitSelect1 { get; set; }
        public byte _BitSelect2 { get; set; }
        public double _readKWLimit { get; set; }
        public byte[] _readOVR { get; set; }
        public String _readScanBetween { get; set; }
        public String _readKWH { get; set; }
        public String _readCompenyName { get; set; }
        public String _readModelName { get; set; }
        public String _readMachineNumber { get; set; }
        public String _readVpset { get; set; }
        public String _readK2 { get; set; }
        public String _readC09F { get; set; }
        public byte[] _writeKWLimit { get; set; }
        public byte[] _writeOVR { get; set; }
        public byte[] _writeKWH { get; set; }
        public byte[] _writeScanBetween { get; set; }
        public byte[] _writeCompenyName { get; set; }
        public byte[] _writeModelName { get; set; }
        public byte[] _writeMachineNumber { get; set; }
        public byte[] _writeVpset { get; set; }
        public byte[] _writeK2 { get; set; }
    }
}
