using System;

namespace PVSettingSoft7k2.Function
{
    public class FunctionClass
    {
        public void ReadVoltTalbe(object state)
        {
        }

        public string[] getVoltTable(int index)
        {
            return new string[0];
        }

        public string VoltageConverter(string value, string[] fromTable, string[] toTable)
        {
            return "";
        }

        public byte[] ConvertTo2Complemnt_16bit(int magnitude)
        {
            return new byte[2];
        }
    }
}
