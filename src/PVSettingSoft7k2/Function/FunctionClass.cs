/*
 * Loads a four-column CSV asset into parallel string arrays, maps a value from one array to
 * another by its row index, and encodes a negated magnitude as 16-bit bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;

namespace PVSettingSoft7k2.Function
{
    public class FunctionClass
    {
        //相電壓 -> 線電壓對照表: 0/1 = 220V 系列, 2/3 = 277V 系列
        private string[][] voltTable = new string[][] { new string[0], new string[0], new string[0], new string[0] };

        /// <summary>
        /// The state must be a Context, or the cast throws. The first line is skipped as a header,
        /// and each later row needs at least four comma-separated fields, or the column index
        /// throws.
        /// </summary>
        public void ReadVoltTalbe(object state)
        {
            Context context = (Context)state;
            List<string>[] table = new List<string>[] { new List<string>(), new List<string>(), new List<string>(), new List<string>() };
            using (StreamReader reader = new StreamReader(context.Assets.Open("VoltTable.csv")))
            {
                reader.ReadLine();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] column = line.Split(',');
                    for (int i = 0; i < 4; i++)
                    {
                        table[i].Add(column[i].Trim());
                    }
                }
            }
            // The table is swapped in only after the whole file has been read, so a failed read
            // leaves the previous arrays in place.
            voltTable = new string[][] { table[0].ToArray(), table[1].ToArray(), table[2].ToArray(), table[3].ToArray() };
        }

        public string[] getVoltTable(int index)
        {
            return voltTable[index];
        }

        public string VoltageConverter(string value, string[] fromTable, string[] toTable)
        {
            int index = Array.IndexOf(fromTable, value);
            if (index < 0 || index >= toTable.Length)
            {
                return "";
            }
            return toTable[index];
        }

        public byte[] ConvertTo2Complemnt_16bit(int magnitude)
        {
            // For 5, (short)-5 is 0xFFFB, which gives {0xFB, 0xFF} on a little-endian machine.
            return BitConverter.GetBytes((short)-magnitude);
        }
    }
}
