/*
 * Builds Jbus frames by appending a two-byte CRC through JbusTool.AddCrc. The two fixed requests
 * are six header bytes each, giving eight-byte frames.
 */
namespace SolarSettingTools_2.Function
{
    public class JbusMemClass
    {
        /// <summary>
        /// 進行Jbus填空Crc後資料輸出
        /// </summary>
        public byte[] makeRead(byte[] data)
        {
            // AddCrc swaps the local reference for a new array two bytes longer, so the caller's
            // input array keeps its original length.
            JbusTool.AddCrc(ref data);
            return data;
        }

        /// <summary>
        /// 回傳變頻器型號RXD
        /// </summary>
        public byte[] makeInvTypeCode()
        {
            byte[] data = new byte[6] { 0xFF, 0x03, 0xC0, 0xB0, 0x00, 0x01 };
            JbusTool.AddCrc(ref data);
            return data;
        }

        /// <summary>
        /// 回傳變頻器ID
        /// </summary>
        public byte[] makeInvIDCode()
        {
            byte[] data = new byte[6] { 0xFF, 0x03, 0xC0, 0x80, 0x00, 0x01 };
            JbusTool.AddCrc(ref data);
            return data;
        }

    }
}
