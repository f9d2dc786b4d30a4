// Stand-in for the inverters (a device these machines lack): a 7.2 kW "PV7200" behind the Nordic UART service,
// a 55 kW "PV55K" behind the Microchip UART service and one advertiser without a name. Each keeps a register
// memory and answers Jbus frames (slave 0xFF, CRC-16/Modbus low byte first) as the app's requests expect:
//   0x03 read: FF 03 hi lo 00 n        -> FF 03 2n data...
//   0x10 write: FF 10 hi lo 00 n 2n d.. -> stores, answers FF 10 hi lo 00 n
//   0x64 write: FF 64 hi lo 00 n 2n d.. -> as 0x10;  0x64 command: FF 64 DF xx k1 k2 -> FF 64 DF xx k1 01
//   a frame with a bad CRC, or any frame while Answering is false, gets no answer.
// Register layout (the one the app's requests in SendDataTools and its parsers imply):
//   C000-C002 alarm bits, C010-C013 error bits (bit 0 of the first register is A01 / E01)
//   C020-C055 live measurements (PV7200: MeasureData's properties in order, _TotalOutputPower two registers;
//             PV55K: the values in the order page 1 shows them), see Measure7200 / Measure55K below
//   C080 ID less one in the low byte (0xFF there is ID 0)     C081 advanced bits (high) / country code (low)
//   C085 retry time (s)    C086 K2 (signed)    C088 over voltage L2, C089 over voltage, C08A under voltage,
//   C08B under voltage L2, C08C over voltage L2 trip, C08D/C08E over/under voltage trip (1/60 s)
//   C08F under voltage L2 trip, C090/C091 50 Hz over/under frequency, C092/C093 over/under frequency (0.1 Hz),
//   C094/C095 over/under frequency trip (1/60 s)   C098 Vpset   C099 advanced bits 2 (high)
//   C09D OVR   C09E CT-kW scan interval (55k)   C09F voltage system code   C0B0 type (0x0178 7k200, 0x0226 55k)
//   C0B1 kW limit (0.1 kW)   C0B2-C0B6 model name   C0B7-C0BB company name   C0BC-C0BF DSP version (ASCII)
//   C0C8 PV input mode (0 stand alone, 1 parallel)   C0CC-C0D4 machine number (ASCII)
//   A806-A807 MCU version, A808-A809 LCD version (ASCII)   CF01-CF02 kWh counter (32 bits)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Bluetooth;

namespace StandIn
{
    public sealed class Inverter
    {
        BluetoothDevice device;

        public Inverter(string name, string address, string serviceUuid, params string[] characteristicUuids)
        {
            Name = name;
            Address = address;
            ServiceUuid = serviceUuid;
            CharacteristicUuids = characteristicUuids;
        }

        public string Name { get; }
        public string Address { get; }
        internal string ServiceUuid { get; }
        internal string[] CharacteristicUuids { get; }
        internal BluetoothDevice Device { get { return device ?? (device = new BluetoothDevice(this)); } }

        /// <summary>The register memory, by register address.</summary>
        public readonly ushort[] Registers = new ushort[0x10000];
        /// <summary>False: the inverter hears nothing and answers nothing.</summary>
        public volatile bool Answering = true;
        /// <summary>Every frame it took other than reads (writes and commands), in order.</summary>
        public readonly List<byte[]> Writes = new List<byte[]>();

        public void Set(int address, params int[] values)
        {
            for (int i = 0; i < values.Length; i++) Registers[address + i] = (ushort)values[i];
        }

        /// <summary>ASCII text, two characters a register, padded with zeros.</summary>
        public void SetText(int address, int registers, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text.PadRight(registers * 2, '\0'));
            for (int i = 0; i < registers; i++) Registers[address + i] = (ushort)(bytes[2 * i] << 8 | bytes[2 * i + 1]);
        }

        internal byte[] Handle(byte[] frame)
        {
            if (!Answering || frame.Length < 8 || Crc(frame, frame.Length - 2) != (frame[frame.Length - 1] << 8 | frame[frame.Length - 2]) || frame[0] != 0xFF)
                return null;
            int address = frame[2] << 8 | frame[3], count = frame[4] << 8 | frame[5];
            switch (frame[1])
            {
                case 0x03:
                    var reply = new List<byte> { 0xFF, 0x03, (byte)(2 * count) };
                    for (int i = 0; i < count; i++) reply.AddRange(new[] { (byte)(Registers[address + i] >> 8), (byte)Registers[address + i] });
                    return WithCrc(reply.ToArray());
                case 0x64 when frame.Length == 8:
                    lock (Writes) Writes.Add(frame);
                    return WithCrc(new byte[] { 0xFF, 0x64, frame[2], frame[3], frame[4], 0x01 });
                case 0x10:
                case 0x64:
                    if (frame.Length != 9 + 2 * count || frame[6] != 2 * count) return null;
                    lock (Writes) Writes.Add(frame);
                    for (int i = 0; i < count; i++) Registers[address + i] = (ushort)(frame[7 + 2 * i] << 8 | frame[8 + 2 * i]);
                    return WithCrc(frame.Take(6).ToArray());
            }
            return null;
        }

        static int Crc(byte[] data, int length)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
            }
            return crc;
        }

        static byte[] WithCrc(byte[] data)
        {
            int crc = Crc(data, data.Length);
            return data.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray();
        }
    }

    /// <summary>The inverters in Bluetooth range.</summary>
    public static class Inverters
    {
        const string Nordic = "6e400001-b5a3-f393-e0a9-e50e24dcca9e";
        const string Microchip = "49535343-fe7d-4ae5-8fa9-9fafd205e455";

        public static Inverter PV7200 { get; private set; }
        public static Inverter PV55K { get; private set; }
        public static Inverter Unnamed { get; private set; }

        internal static IEnumerable<Inverter> InRange { get { return new[] { PV7200, PV55K, Unnamed }; } }

        static Inverters() { Reset(); }

        /// <summary>Puts the three inverters back to their default registers, answering.</summary>
        public static void Reset()
        {
            PV7200 = new Inverter("PV7200", "C4:7C:8D:00:72:00", Nordic, "6e400002-b5a3-f393-e0a9-e50e24dcca9e", "6e400003-b5a3-f393-e0a9-e50e24dcca9e");
            PV55K = new Inverter("PV55K", "C4:7C:8D:05:50:00", Microchip, "49535343-1e4d-4bd9-ba61-23c647249616");
            Unnamed = new Inverter(null, "C4:7C:8D:00:00:99", Nordic, "6e400002-b5a3-f393-e0a9-e50e24dcca9e", "6e400003-b5a3-f393-e0a9-e50e24dcca9e");
            PV7200.Set(0xC0B0, 0x0178);
            PV7200.Set(0xC080, 0x0001);
            // output power, AC voltage L1, L2, L1L2, AC current L1, L2, AC frequency (0.1 Hz)
            PV7200.Set(0xC020, 3500, 231, 0, 0, 15, 0, 600);
            // DC bus +, -, internal temperature, heat-sink temperature, DC1 voltage, DC2 voltage
            PV7200.Set(0xC027, 380, 375, 41, 47, 355, 0);
            // DC1 current, DC2 current, input power A, B, total output power (two registers)
            PV7200.Set(0xC02D, 10, 0, 3650, 0, 0x0001, 0x2345);
            Settings(PV7200, 0x0017, 0, 235, 72, "7K2-TL", "7K2A210300001", 0);
            PV55K.Set(0xC0B0, 0x0226);
            PV55K.Set(0xC080, 0x0004);
            // S1-S4 PV voltage, S1-S4 current, S1-S4 power
            PV55K.Set(0xC020, 610, 615, 620, 625, 11, 12, 13, 14, 6710, 7380, 8060, 8750);
            // R-N, S-N, T-N phase voltage, R-S, S-T, T-R line voltage, frequency (0.1 Hz), R, S, T current
            PV55K.Set(0xC02C, 277, 278, 279, 480, 481, 482, 600, 36, 37, 38);
            // output power, total output energy (two registers), this run's output (two registers), temperatures
            PV55K.Set(0xC036, 29900, 0x0002, 0x0000, 0, 1234, 45, 52);
            Settings(PV55K, 0x001B, 1, 296, 550, "55K-TL", "55KB2103000021", 1);
            PV55K.Set(0xC09E, 60);
            PV55K.Set(0xC085, 180);
        }

        /// <summary>The settings registers: country code (C081), voltage system (C09F), Vpset, kW limit, names, versions.</summary>
        static void Settings(Inverter inverter, int countryCode, int voltageSystem, int vpset, int kwLimit, string model, string machineNumber, int pvInputMode)
        {
            inverter.Set(0xC081, countryCode);
            inverter.Set(0xC085, 300, 0xFFFB);
            // over voltage L2, over voltage, under voltage, under voltage L2, their trip times (1/60 s): the app's Taiwan 01 values
            int overVoltage = voltageSystem == 0 ? 264 : 305, underVoltage = voltageSystem == 0 ? 170 : 214;
            inverter.Set(0xC088, overVoltage, overVoltage, underVoltage, underVoltage, 214, 6, 6);
            // under voltage L2 trip, 50 Hz over/under frequency, over/under frequency (0.1 Hz), their trip times
            inverter.Set(0xC08F, 6, 530, 470, 630, 570, 6, 6);
            inverter.Set(0xC098, vpset, 0x0000);
            inverter.Set(0xC09D, 0x0000);
            inverter.Set(0xC09F, voltageSystem);
            inverter.Set(0xC0B1, kwLimit);
            inverter.SetText(0xC0B2, 5, model);
            inverter.SetText(0xC0B7, 5, "SunCo");
            inverter.SetText(0xC0BC, 4, "DSP1.02");
            inverter.Set(0xC0C8, pvInputMode);
            inverter.SetText(0xC0CC, 9, machineNumber);
            inverter.SetText(0xA806, 2, "M1.5");
            inverter.SetText(0xA808, 2, "L2.0");
            inverter.Set(0xCF01, 0x0001, 0xE240);
        }
    }
}
