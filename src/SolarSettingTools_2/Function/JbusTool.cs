/*
 * Computes, appends and checks the 16-bit CRC on Jbus frames. CalCRC runs the reflected CRC-16
 * with polynomial 0xA001, starting from 0xFFFF. AddCrc stores it low byte first, and DataCheck
 * recomputes it over all but the last two bytes.
 */
using System;

namespace SolarSettingTools_2.Function
{
    /// <summary>
    /// 回放CRC
    /// </summary>
    public class JbusTool
    {
        public static void AddCrc(ref byte[] Data)
        {
            int i;
            byte[] Temp = new byte[Data.Length + 2];
            i = CalCRC(Data);    // CalCRC 爲 CRC 生成碼
            Array.Copy(Data, Temp, Data.Length);
            // Because Data is passed by ref, the caller's variable now points to the longer array.
            Data = Temp;
            // Low byte goes first, so a CRC of 0x1234 is written as 0x34 then 0x12.
            Data[Data.Length - 2] = Convert.ToByte(i % 256);
            Data[Data.Length - 1] = Convert.ToByte(i / 256);
        }

        //計算CRC
        public static int CalCRC(Byte[] Data)
        {
            int crc = 0xffff;

            for (int i = 0; i < Data.Length; i++)
            {
                crc = crc ^ Data[i];
                for (int j = 0; j < 8; j++)
                {
                    // An odd value means the low bit is set: shift right, then XOR 0xA001. The
                    // value never exceeds 16 bits.
                    if ((crc % 2) != 0)
                    {
                        crc = crc / 2;
                        crc = crc ^ 0xa001;
                    }
                    else
                    {
                        crc = crc / 2;
                    }
                }
            }
            return crc;
        }
        //檢查CRC
        public static bool DataCheck(Byte[] Data)
        {
            int crc = 0;//低位
            int crc2 = 0; //高位
            int Scrc = 0;

            // Null input, or input shorter than two bytes, throws here and yields false. Exactly
            // two bytes pass only if they are FF FF.
            try
            {
                byte[] TempData = new byte[Data.Length - 2];

                for (int i = 0; i < Data.Length - 2; i++)
                {
                    TempData[i] = Data[i];
                }
                crc2 = Data[Data.Length - 1];
                crc = Data[Data.Length - 2];
                Scrc = (crc2 * 256) + crc;

                if (Scrc == CalCRC(TempData))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

        }
    }
}
