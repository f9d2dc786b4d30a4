/*
 * Holds the basic settings read from a device as a flat set of auto-properties. All are text
 * except the two integers at the end, and nothing here validates or converts them.
 */
using System;
namespace PVSettingSoft7k2.Model
{
	public class BasicSettingData
	{
        /// <summary>
        /// Each string property stays null until assigned, so code that reads one before it is
        /// filled gets null, not an empty string.
        /// </summary>
        public String _BasicReadID { get; set; }
        public String _BasicReadPVInputMode { get; set; }
        public String _BasicReadCompenyName { get; set; }
        public String _BasicReadModelName { get; set; }
        public String _BasicReadMachNumber { get; set; }
        public String _BasicReadDSPVersion { get; set; }
        public String _BasicReadOPV { get; set; }
        public String _BasicReadUPV { get; set; }
        public String _BasicReadOVTT { get; set; }
        public String _BasicReadUVTT { get; set; }
        public String _BasicReadOF { get; set; }
        public String _BasicReadUF { get; set; }
        public String _BasicReadOFTT { get; set; }
        public String _BasicReadUFTT { get; set; }
        public String _BasicReadRetryTime { get; set; }
        public String _BasicReadVpset { get; set; }
        public String _BasicMCUVersion { get; set; }
        public String _BasicLCDVersion { get; set; }
        public String _BasicReadC09F { get; set; }
        /// <summary>
        /// These integers default to 0 when never set, so a 0 cannot be told apart from a value
        /// that was never filled.
        /// </summary>
        public int _BasicReadOLV { get; set; }
        public int _BasicReadULV { get; set; }
    }
}
