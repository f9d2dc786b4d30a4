/*
 * Holds one set of live measurements, self-test limits and event codes, all as string
 * auto-properties. Values are stored already formatted for display and must be parsed before any
 * arithmetic.
 */
using System;
namespace PVSettingSoft7k2.Model
{
	/// <summary>
	/// Every property is a public string with no validation and stays null until set. A null reads
	/// the same whether the value was never sent or was never copied in.
	/// </summary>
	public class MeasureData
	{
        public String _OutputPower { get; set; }
        public String _ACVoltagePhaseL1 { get; set; }
        public String _ACVoltagePhaseL2 { get; set; }
        /// <summary>
        /// The L2L3, L3 and L3L1 voltages, the L3 current and the L2 and L3 frequencies are
        /// declared further down, after the self-test fields, not beside their L1 and L2
        /// counterparts.
        /// </summary>
        public String _ACVoltagePhaseL1L2 { get; set; }
        public String _ACOutputCurrentL1 { get; set; }
        public String _ACOutputCurrentL2 { get; set; }
        public String _ACFrequency { get; set; }
        public String _DCBusPositiveVoltage { get; set; }
        public String _DCBusNegativeVoltage { get; set; }
        public String _InverterInternalTemperature { get; set; }
        public String _InverterHeatSinkTemperature { get; set; }
        public String _DC1InputVoltage { get; set; }
        public String _DC2InputVoltage { get; set; }
        public String _DC1InputCurrent { get; set; }
        public String _DC2InputCurrent { get; set; }
        public String _InputPowerA { get; set; }
        public String _InputPowerB { get; set; }
        public String _TotalOutputPower { get; set; }
        public String _BatteryVoltage { get; set; }
        public String _BatteryChargeCurrent { get; set; }
        public String _BatteryDischargeCurrent { get; set; }
        public String _TotalChargePower { get; set; }
        /// <summary>
        /// This property and the three after it form the first self-test limit group of minimum and
        /// maximum voltage and frequency.
        /// </summary>
        public String _BatteryTemperatureSalfTestVmi { get; set; }
        public String _SalfTestVmax { get; set; }
        public String _SalfTestFmin { get; set; }
        public String _SalfTestFmax { get; set; }
        public String _ACVoltagePhaseL2L3 { get; set; }
        public String _ACFrequencyL2 { get; set; }
        public String _ACVoltagePhaseL3 { get; set; }
        public String _ACVoltagePhaseL3L1 { get; set; }
        public String _ACFrequencyL3 { get; set; }
        public String _ACOutputCurrentL3 { get; set; }
        /// <summary>
        /// The event codes are split across three properties, each named for a pair of codes and
        /// held as text.
        /// </summary>
        public String _EventCode12 { get; set; }
        public String _EventCode34 { get; set; }
        public String _EventCode56 { get; set; }
        /// <summary>
        /// The S2 properties form a second Vmin, Vmax, Fmin and Fmax group alongside the Salf-named
        /// ones above.
        /// </summary>
        public String _S2SelfTestVmin { get; set; }
        public String _S2SelfTestVmax { get; set; }
        public String _S2SelfTestFmin { get; set; }
        public String _S2SelfTestFmax { get; set; }
        public String _ReconnectionTime { get; set; }
        public String _DC1FF { get; set; }
        public String _DC2FF { get; set; }
        public String _ApparentPower_S { get; set; }
        public String _ReactivePower_Q { get; set; }
        /// <summary>
        /// _RetryTime is a separate property from _ReconnectionTime, and each must be filled on its
        /// own.
        /// </summary>
        public String _RetryTime { get; set; }
    }
}
