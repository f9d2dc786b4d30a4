/*
 * Turns the alarm and fault registers into one list entry per set bit and pushes the result to the
 * shared AlarmErrorActivity.aeItem list, refreshing the screen only when the sequence of codes
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PVSettingSoft7k2.Model
{
    class AlarmErrorAnalysis
    {
        //C000-C002 警報
        public void alarmConverter(byte d1, byte d2, byte d3, byte d4, byte d5, byte d6)
        {
            bitConverter("A", 0xC000, new byte[] { d1, d2, d3, d4, d5, d6 });
        }

        //C010-C013 故障
        public void errorConverter(byte d1, byte d2, byte d3, byte d4, byte d5, byte d6, byte d7, byte d8)
        {
            bitConverter("E", 0xC010, new byte[] { d1, d2, d3, d4, d5, d6, d7, d8 });
        }

        //每個為1的位元一筆: A01 = 第一個暫存器的 bit 0
        private void bitConverter(string prefix, int address, byte[] data)
        {
            List<_AEItem> items = new List<_AEItem>();
            // Each register is read high byte first and its bits are counted from 0. Bytes 00 05
            // in the first alarm register give A01 and A03, named C000 bit 0 and C000 bit 2, and
            // bit 0 of the second register gives A17.
            for (int reg = 0; reg < data.Length / 2; reg++)
            {
                int value = data[2 * reg] * 256 + data[2 * reg + 1];
                for (int bit = 0; bit < 16; bit++)
                {
                    if ((value & (1 << bit)) != 0)
                    {
                        items.Add(new _AEItem() { Code = prefix + (reg * 16 + bit + 1).ToString("00"), Name = (address + reg).ToString("X4") + " bit " + bit });
                    }
                }
            }

            if (!items.Select(i => i.Code).SequenceEqual(AlarmErrorActivity.aeItem.Select(i => i.Code)))
            {
                AlarmErrorActivity.aeItem.Clear();
                AlarmErrorActivity.aeItem.AddRange(items);
                AlarmErrorActivity.refreshAE();
            }
        }
    }
}
