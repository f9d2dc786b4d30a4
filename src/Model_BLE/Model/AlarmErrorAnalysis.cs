using System;

namespace PVSettingSoft7k2.Model
{
    class AlarmErrorAnalysis
    {
        public void alarmConverter(byte d1, byte d2, byte d3, byte d4, byte d5, byte d6)
        {
        }
        public void errorConverter(byte d1, byte d2, byte d3, byte d4, byte d5, byte d6, byte d7, byte d8)
        {
        }
    }
}
