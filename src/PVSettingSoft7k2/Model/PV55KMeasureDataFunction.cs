/*
 * Decodes each reply frame of the 55K measure screen into the shared record
 * MeasureActivity_55K_LV2._MeasureData55k_LV2[0]. Register values start at byte 3, two bytes each
 * with the high byte first, so a frame for N registers is read from bytes 3 to 2+2N. Most values
 * are kept as their raw integer in text. The last method sets the shared
 * GattCallBackClass.slaveNumber instead.
 */
using System;
using BleConnectScanBarCode.Appdomain;
using PVSettingSoft7k2.Model;

namespace PVSettingSoft7k2.Model
{
    class PV55KMeasureDataFunction
    {
        public void _MeasureData1(byte[] data)     //C020-C026
        {
            // Seven registers, C020-C026, fill bytes 3-16: four voltages, then three currents. The
            // fourth current opens the next block at C027.
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S1_PVAarray_Voltage = (data[3] * 256 + data[4]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S2_PVAarray_Voltage = (data[5] * 256 + data[6]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S3_PVAarray_Voltage = (data[7] * 256 + data[8]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S4_PVAarray_Voltage = (data[9] * 256 + data[10]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S1_PVAarray_Current = (data[11] * 256 + data[12]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S2_PVAarray_Current = (data[13] * 256 + data[14]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S3_PVAarray_Current = (data[15] * 256 + data[16]).ToString();
        }
        public void _MeasureData2(byte[] data)     //C027-C02C
        {
            // Six registers, C027-C02C, fill bytes 3-14, starting with the current left over from
            // the block before. The other two phase voltages open the next block.
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S4_PVAarray_Current = (data[3] * 256 + data[4]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S1_PVAarray_power = (data[5] * 256 + data[6]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S2_PVAarray_power = (data[7] * 256 + data[8]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S3_PVAarray_power = (data[9] * 256 + data[10]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S4_PVAarray_power = (data[11] * 256 + data[12]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0].R_N_Electrical_phase_Voltage = (data[13] * 256 + data[14]).ToString();
        }
        public void _MeasureData3(byte[] data)     //C02D-C033
        {
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0].S_N_Electrical_phase_Voltage = (data[3] * 256 + data[4]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0].T_N_Electrical_phase_Voltage = (data[5] * 256 + data[6]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0].R_S_Electrical_Wire_Voltage = (data[7] * 256 + data[8]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0].S_T_Electrical_Wire_Voltage = (data[9] * 256 + data[10]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0].T_R_Electrical_Wire_Voltage = (data[11] * 256 + data[12]).ToString();
            // The frequency is in tenths and shown with one decimal in the current culture, so 600
            // gives 60.0 and 605 gives 60.5.
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._ACFrequency = ((double)(data[13] * 256 + data[14]) / 10).ToString("0.0");
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0].R_Output_Current = (data[15] * 256 + data[16]).ToString();
        }
        public void _MeasureData4(byte[] data)     //C034-C038
        {
            // Four bytes are joined as an unsigned 32-bit value. Working in long keeps a first
            // byte of 0x80 or more from turning negative: 00 01 86 A0 gives 100000.
            long energy = (long)data[9] << 24 | (long)data[10] << 16 | (long)data[11] << 8 | data[12];
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0].S_Output_Current = (data[3] * 256 + data[4]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0].T_Output_Current = (data[5] * 256 + data[6]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._OutputPower = (data[7] * 256 + data[8]).ToString();
            // The same power and energy also go into the double copies for numeric use.
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0].Tmp_OutputPower = data[7] * 256 + data[8];
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0].Total_Output_Enerage = energy.ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0].Tmp_Total_Output_Enerage = energy;
        }
        public void _MeasureData5(byte[] data)     //C039-C03E
        {
            // Bytes 3-6 form a 32-bit total in the same way as the energy above, and bytes 11-14
            // of this block are not read.
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._TotalOutputPower = ((long)data[3] << 24 | (long)data[4] << 16 | (long)data[5] << 8 | data[6]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._InverterInternalTemperature = (data[7] * 256 + data[8]).ToString();
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._InverterHeatSinkTemperature = (data[9] * 256 + data[10]).ToString();
        }
        /// <summary>
        /// These blocks have empty bodies, so their frames leave the record as it was.
        /// </summary>
        public void _MeasureData6(byte[] data)     //C03F-C043 不顯示
        {
        }
        public void _MeasureData7(byte[] data)     //C044-C04A 不顯示
        {
        }
        public void _MeasureData8(byte[] data)     //C04B-C050 不顯示
        {
        }
        public void _MeasureData9(byte[] data)     //C051-C055 不顯示
        {
        }
        public void _MeasureDataRetryTime(byte[] data)     //C085
        {
            MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._RetryTime = (data[3] * 256 + data[4]).ToString();
        }
        public void _MeasureDataID(byte[] data)     //C080
        {
            // The low byte plus one is cast to byte, so 0 gives 1 and 255 wraps to 0.
            GattCallBackClass.slaveNumber = (byte)(data[4] + 1);
        }
    }
}
