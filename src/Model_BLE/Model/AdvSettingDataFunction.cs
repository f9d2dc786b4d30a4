using System;

namespace PVSettingSoft7k2.Model
{
    class AdvSettingDataFunction
    {
        public void _AdvReadRequest1(byte[] data)
        {
        }
        public void _AdvReadRequest2(byte[] data)
        {
        }
        public void _AdvReadRequest3(byte[] data)
        {
        }
        public void _AdvReadRequest4(byte[] data)
        {
        }
        public void _AdvReadRequest5(byte[] data)
        {
        }
        public void _AdvReadRequest6(byte[] data)
        {
        }
        public void _AdvReadRequest7(byte[] data)
        {
        }
        public void _AdvReadRequest8(byte[] data)
        {
        }
        public void _AdvReadRequest9(byte[] data)
        {
        }
        public void _AdvReadRequest10(byte[] data)
        {
        }
        public void _AdvReadRequest11(byte[] data)
        {
        }
        public void _AdvReadRequest12(byte[] data)
        {
        }
    }
}
