/*
 * Appends one comma-separated line per call to Measure55K_Log.txt in the personal folder. Each
 * line holds a timestamp and 28 values from the shared 55K record, in a fixed column order and
 * with no header line.
 */
using System;
using System.IO;
using PVSettingSoft7k2;
using PVSettingSoft7k2.Model;

namespace SolarSettingTools_2.Function
{
    public class OutputLogFile
    {
        private string logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Measure55K_Log.txt");

        //記錄當下55K量測值
        public void tmpData()
        {
            MeasureData55K m = MeasureActivity_55K_LV2._MeasureData55k_LV2[0];
            // The / in the format is the current culture's date separator. Null readings become
            // empty columns because string.Join writes a null as empty.
            string line = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "," + string.Join(",",
                m._S1_PVAarray_Voltage, m._S2_PVAarray_Voltage, m._S3_PVAarray_Voltage, m._S4_PVAarray_Voltage,
                m._S1_PVAarray_Current, m._S2_PVAarray_Current, m._S3_PVAarray_Current, m._S4_PVAarray_Current,
                m._S1_PVAarray_power, m._S2_PVAarray_power, m._S3_PVAarray_power, m._S4_PVAarray_power,
                m.R_N_Electrical_phase_Voltage, m.S_N_Electrical_phase_Voltage, m.T_N_Electrical_phase_Voltage,
                m.R_S_Electrical_Wire_Voltage, m.S_T_Electrical_Wire_Voltage, m.T_R_Electrical_Wire_Voltage, m._ACFrequency,
                m.R_Output_Current, m.S_Output_Current, m.T_Output_Current, m._OutputPower, m.Total_Output_Enerage,
                m._TotalOutputPower, m._InverterInternalTemperature, m._InverterHeatSinkTemperature, m._RetryTime);
            // AppendAllText creates the file on first use and adds to it after that.
            File.AppendAllText(logPath, line + Environment.NewLine);
        }
    }
}
