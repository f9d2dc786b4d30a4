using System;

namespace PVSettingSoft7k2.Model
{
    class BasicSettingDataFunction
    {
        public void _basicReadRequest1(byte[] data)
        {
        }
        public void _basicReadRequest2(byte[] data)
        {
        }
        public void _basicReadRequest3(byte[] data)
        {
        }
        public void _basicReadRequest4(byte[] data)
        {
        }
        public void _basicReadRequest5(byte[] data)
        {
        }
        public void _basicReadRequest6(byte[] data)
        {
        }
        public void _basicReadRequest7(byte[] data)
        {
        }
        public void _basicReadRequest8(byte[] data)
        {
        }
        public void _basicReadRequest9(byte[] data)
        {
        }
        public void _basicReadRequest10(byte[] data)
        {
        }
        public void _basicReadRequest11(byte[] data)
        {
        }
        public void _basicReadRequest12(byte[] data)
        {
        }
        public void _basicReadRequest13(byte[] data)
        {
        }
    }
}
