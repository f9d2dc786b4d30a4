using System;

namespace PVSettingSoft7k2.Model
{
    class PV55KMeasureDataFunction
    {
        public void _MeasureData1(byte[] data)
        {
        }
        public void _MeasureData2(byte[] data)
        {
        }
        public void _MeasureData3(byte[] data)
        {
        }
        public void _MeasureData4(byte[] data)
        {
        }
        public void _MeasureData5(byte[] data)
        {
        }
        public void _MeasureData6(byte[] data)
        {
        }
        public void _MeasureData7(byte[] data)
        {
        }
        public void _MeasureData8(byte[] data)
        {
        }
        public void _MeasureData9(byte[] data)
        {
        }
        public void _MeasureDataRetryTime(byte[] data)
        {
        }
        public void _MeasureDataID(byte[] data)
        {
        }
    }
}
