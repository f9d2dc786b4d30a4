/*
 * Extends MeasureData with the readings that PV55KMeasureDataFunction decodes and OutputLogFile
 * logs, each kept as display text. Members it also uses, such as _ACFrequency and _OutputPower,
 * come from MeasureData.
 */
using System;
namespace PVSettingSoft7k2.Model
{
	public class MeasureData55K : MeasureData
	{
        /// <summary>
        /// These strings stay null until a frame sets them, and OutputLogFile writes a null as an
        /// empty column.
        /// </summary>
        public String _S1_PVAarray_Voltage { get; set; }
        public String _S2_PVAarray_Voltage { get; set; }
        public String _S3_PVAarray_Voltage { get; set; }
        public String _S4_PVAarray_Voltage { get; set; }
        public String _S1_PVAarray_Current { get; set; }
        public String _S2_PVAarray_Current { get; set; }
        public String _S3_PVAarray_Current { get; set; }
        public String _S4_PVAarray_Current { get; set; }
        public String _S1_PVAarray_power { get; set; }
        public String _S2_PVAarray_power { get; set; }
        public String _S3_PVAarray_power { get; set; }
        public String _S4_PVAarray_power { get; set; }
        public String R_N_Electrical_phase_Voltage { get; set; }
        public String S_N_Electrical_phase_Voltage { get; set; }
        public String T_N_Electrical_phase_Voltage { get; set; }
        public String R_S_Electrical_Wire_Voltage { get; set; }
        public String S_T_Electrical_Wire_Voltage { get; set; }
        public String T_R_Electrical_Wire_Voltage { get; set; }
        public String R_Output_Current { get; set; }
        public String S_Output_Current { get; set; }
        public String T_Output_Current { get; set; }
        public String Total_Output_Enerage { get; set; }
        /// <summary>
        /// Numeric copies of Total_Output_Enerage and _OutputPower, set together with the text
        /// versions in _MeasureData4.
        /// </summary>
        public double Tmp_Total_Output_Enerage { get; set; }
        public double Tmp_OutputPower { get; set; }
    }
}
