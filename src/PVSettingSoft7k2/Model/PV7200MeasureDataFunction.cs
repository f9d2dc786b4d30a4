/*
 * Decodes reply frames of the 7200 measure screen into the shared record
 * measureActivity._MeasureData[0]. It uses the same register ranges as PV55KMeasureDataFunction
 * but a different layout, so the same frame decodes to different fields depending on which class
 * reads it. Registers start at byte 3, two bytes each with the high byte first, and are kept
 * mostly as raw integers in text; frequencies are in tenths. The last method sets the shared
 * GattCallBackClass.slaveNumber instead.
 */
using System;
using BleConnectScanBarCode.Appdomain;
using PVSettingSoft7k2.Model;

namespace PVSettingSoft7k2.Model
{
    class PV7200MeasureDataFunction
    {
        /// <summary>
        /// Seven registers, C020-C026, fill bytes 3-16. The last one is the frequency in tenths, so
        /// 500 gives 50.0 and 605 gives 60.5.
        /// </summary>
        public void _MeasureData1(byte[] data)     //C020-C026
        {
            measureActivity._MeasureData[0]._OutputPower = (data[3] * 256 + data[4]).ToString();
            measureActivity._MeasureData[0]._ACVoltagePhaseL1 = (data[5] * 256 + data[6]).ToString();
            measureActivity._MeasureData[0]._ACVoltagePhaseL2 = (data[7] * 256 + data[8]).ToString();
            measureActivity._MeasureData[0]._ACVoltagePhaseL1L2 = (data[9] * 256 + data[10]).ToString();
            measureActivity._MeasureData[0]._ACOutputCurrentL1 = (data[11] * 256 + data[12]).ToString();
            measureActivity._MeasureData[0]._ACOutputCurrentL2 = (data[13] * 256 + data[14]).ToString();
            measureActivity._MeasureData[0]._ACFrequency = ((double)(data[15] * 256 + data[16]) / 10).ToString("0.0");
        }
        public void _MeasureData2(byte[] data)     //C027-C02C
        {
            // Six registers, C027-C02C, fill bytes 3-14, each kept as its raw integer.
            measureActivity._MeasureData[0]._DCBusPositiveVoltage = (data[3] * 256 + data[4]).ToString();
            measureActivity._MeasureData[0]._DCBusNegativeVoltage = (data[5] * 256 + data[6]).ToString();
            measureActivity._MeasureData[0]._InverterInternalTemperature = (data[7] * 256 + data[8]).ToString();
            measureActivity._MeasureData[0]._InverterHeatSinkTemperature = (data[9] * 256 + data[10]).ToString();
            measureActivity._MeasureData[0]._DC1InputVoltage = (data[11] * 256 + data[12]).ToString();
            measureActivity._MeasureData[0]._DC2InputVoltage = (data[13] * 256 + data[14]).ToString();
        }
        public void _MeasureData3(byte[] data)     //C02D-C033
        {
            // Seven registers, C02D-C033, fill bytes 3-16, but bytes 11-14 form a single 32-bit
            // total, so this block yields six values.
            measureActivity._MeasureData[0]._DC1InputCurrent = (data[3] * 256 + data[4]).ToString();
            measureActivity._MeasureData[0]._DC2InputCurrent = (data[5] * 256 + data[6]).ToString();
            measureActivity._MeasureData[0]._InputPowerA = (data[7] * 256 + data[8]).ToString();
            measureActivity._MeasureData[0]._InputPowerB = (data[9] * 256 + data[10]).ToString();
            // Two registers are joined as an unsigned 32-bit total in long, so a first byte of
            // 0x80 or more stays positive: 00 00 27 10 gives 10000.
            measureActivity._MeasureData[0]._TotalOutputPower = ((long)data[11] << 24 | (long)data[12] << 16 | (long)data[13] << 8 | data[14]).ToString();
            measureActivity._MeasureData[0]._BatteryVoltage = (data[15] * 256 + data[16]).ToString();
        }
        public void _MeasureData4(byte[] data)     //C034-C038
        {
            measureActivity._MeasureData[0]._BatteryChargeCurrent = (data[3] * 256 + data[4]).ToString();
            measureActivity._MeasureData[0]._BatteryDischargeCurrent = (data[5] * 256 + data[6]).ToString();
            measureActivity._MeasureData[0]._TotalChargePower = (data[7] * 256 + data[8]).ToString();
            measureActivity._MeasureData[0]._BatteryTemperatureSalfTestVmi = (data[9] * 256 + data[10]).ToString();
            measureActivity._MeasureData[0]._SalfTestVmax = (data[11] * 256 + data[12]).ToString();
        }
        public void _MeasureData5(byte[] data)     //C039-C03E
        {
            // The frequency limits are in tenths, so 475 gives 47.5.
            measureActivity._MeasureData[0]._SalfTestFmin = ((double)(data[3] * 256 + data[4]) / 10).ToString("0.0");
            measureActivity._MeasureData[0]._SalfTestFmax = ((double)(data[5] * 256 + data[6]) / 10).ToString("0.0");
            measureActivity._MeasureData[0]._ACVoltagePhaseL2L3 = (data[7] * 256 + data[8]).ToString();
            measureActivity._MeasureData[0]._ACFrequencyL2 = ((double)(data[9] * 256 + data[10]) / 10).ToString("0.0");
            measureActivity._MeasureData[0]._ACVoltagePhaseL3 = (data[11] * 256 + data[12]).ToString();
            measureActivity._MeasureData[0]._ACVoltagePhaseL3L1 = (data[13] * 256 + data[14]).ToString();
        }
        public void _MeasureData6(byte[] data)     //C03F-C043
        {
            measureActivity._MeasureData[0]._ACFrequencyL3 = ((double)(data[3] * 256 + data[4]) / 10).ToString("0.0");
            measureActivity._MeasureData[0]._ACOutputCurrentL3 = (data[5] * 256 + data[6]).ToString();
            // Event codes are shown as decimal, so a register holding 01 02 reads as 258.
            measureActivity._MeasureData[0]._EventCode12 = (data[7] * 256 + data[8]).ToString();
            measureActivity._MeasureData[0]._EventCode34 = (data[9] * 256 + data[10]).ToString();
            measureActivity._MeasureData[0]._EventCode56 = (data[11] * 256 + data[12]).ToString();
        }
        /// <summary>
        /// Only the two frequency limits at bytes 7-10 are scaled by ten; the voltage limits and
        /// the other values stay raw.
        /// </summary>
        public void _MeasureData7(byte[] data)     //C044-C04A
        {
            measureActivity._MeasureData[0]._S2SelfTestVmin = (data[3] * 256 + data[4]).ToString();
            measureActivity._MeasureData[0]._S2SelfTestVmax = (data[5] * 256 + data[6]).ToString();
            measureActivity._MeasureData[0]._S2SelfTestFmin = ((double)(data[7] * 256 + data[8]) / 10).ToString("0.0");
            measureActivity._MeasureData[0]._S2SelfTestFmax = ((double)(data[9] * 256 + data[10]) / 10).ToString("0.0");
            measureActivity._MeasureData[0]._ReconnectionTime = (data[11] * 256 + data[12]).ToString();
            measureActivity._MeasureData[0]._DC1FF = (data[13] * 256 + data[14]).ToString();
            measureActivity._MeasureData[0]._DC2FF = (data[15] * 256 + data[16]).ToString();
        }
        public void _MeasureData8(byte[] data)     //C04B-C050
        {
            // Only the first two of the six registers C04B-C050 are decoded, and bytes 7-14 are
            // not read.
            measureActivity._MeasureData[0]._ApparentPower_S = (data[3] * 256 + data[4]).ToString();
            measureActivity._MeasureData[0]._ReactivePower_Q = (data[5] * 256 + data[6]).ToString();
        }
        /// <summary>
        /// The body is empty, so frames for C051-C055 leave the record unchanged.
        /// </summary>
        public void _MeasureData9(byte[] data)     //C051-C055 不顯示
        {
        }
        public void _MeasureDataRetryTime(byte[] data)     //C085
        {
            measureActivity._MeasureData[0]._RetryTime = (data[3] * 256 + data[4]).ToString();
        }
        public void _MeasureDataID(byte[] data)     //C080
        {
            // The low byte plus one is cast to byte, so 0 gives 1 and 255 wraps to 0.
            GattCallBackClass.slaveNumber = (byte)(data[4] + 1);
        }
    }
}
