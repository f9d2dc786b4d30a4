/*
 * Checks the live values on the two-page measure screens of both models against the simulated
 * inverters' registers. One test drives the reply parser directly: it sets the static measure
 * state by hand, feeds raw read replies, and checks that a reply counts only at the request step
 * it answers. That test restores the static flags afterwards so later tests start clean.
 */
using System.Linq;
using BleConnectScanBarCode.Appdomain;
using PVSettingSoft7k2.Model;
using SolarSettingTools_2.Function;
using StandIn;
using Xunit;

namespace PVSettingSoft7k2.Tests
{
    public class MeasureTests : App
    {
        [Fact]
        public void A7k200ShowsItsLiveValuesOnTwoPages()
        {
            Measure("PV7200");
            var expected = new[] { "355", "10", "3650", "231", "60.0", "15", "3500", "74565", "41", "47" };
            // Waiting for the first label to read 355 means the comparison runs only after the
            // live values have arrived.
            WaitFor(() => Text("label_m01") == "355");
            Assert.Equal(expected, Enumerable.Range(1, 10).Select(i => Text("label_m" + i.ToString("00"))));
            Assert.Equal(Str(Resource.String.mainTabHost_all) + "(1/2)", Text("txt_mSmallTitle"));
            // The page command returns the screen printed for page 2.
            var page2 = Do("page measurePager 1");
            Assert.Contains("label_m11 TextView \"300\"", page2);
            Assert.Equal(Str(Resource.String.mainTabHost_all) + "(2/2)", Text("txt_mSmallTitle"));
        }

        [Fact]
        public void A55kShowsItsLiveValuesOnTwoPages()
        {
            Measure("PV55K");
            var expected = new[] { "610", "615", "620", "625", "11", "12", "13", "14", "6710", "7380", "8060", "8750",
                "277", "278", "279", "480", "481", "482", "60.0", "36", "37", "38", "29900", "131072", "1234", "45", "52" };
            // The last value, 52, arriving shows that the whole page has been filled.
            WaitFor(() => Text("txt_m27_v") == "52");
            Assert.Equal(expected, Enumerable.Range(1, 27).Select(i => Text("txt_m" + i.ToString("00") + "_v")));
            Do("page _Measure55ViewPager 1");
            WaitFor(() => Text("txt_m30_v") == "180");
            Assert.Equal(Str(Resource.String.measure) + "(2/2)", Text("txt_mSmallTitle"));
        }

        [Fact]
        public void A55kWithLessEnergyThanOutputPowerShowsTheOutputPower()
        {
            // With this change, m24 is expected to show m23's 29900 instead of the usual 131072.
            Inverters.PV55K.Set(0xC037, 0, 100);
            Measure("PV55K");
            WaitFor(() => Text("txt_m23_v") == "29900");
            Assert.Equal("29900", Text("txt_m24_v"));
        }

        [Fact]
        public void AMeasureReplyIsTakenOnlyAtItsOwnStep()
        {
            // Both replies have the Modbus read shape: address, function 3, a byte count (0x0C is
            // six registers, 0x0E is seven), the data, then two checksum bytes.
            var measure2 = new byte[] { 0xFF, 0x03, 0x0C, 0, 1, 0, 2, 0, 3, 0, 4, 0, 5, 0, 6, 0, 0 };
            var measure1 = new byte[] { 0xFF, 0x03, 0x0E, 0x0D, 0xAC, 0, 231, 0, 0, 0, 0, 0, 15, 0, 0, 0x02, 0x58, 0, 0 };
            measureActivity._MeasureData.Clear();
            measureActivity._MeasureData.Add(new MeasureData() { _RetryTime = "" });
            GattCallBackClass.Machine_Type = GattCallBackClass.machType._7k200;
            SendAndReadThread.measureReqCount = 0;
            measureActivity.measureFlag = true;
            try
            {
                SendAndReadThread.readBleData(measure2);
                // The six-register reply does not fit step 0, so the counter stays at 0 and the
                // data stays unset.
                Assert.Equal(0, SendAndReadThread.measureReqCount);
                Assert.Null(measureActivity._MeasureData[0]._DCBusPositiveVoltage);
                SendAndReadThread.readBleData(measure1);
                Assert.Equal(1, SendAndReadThread.measureReqCount);
                // From the seven-register reply, 0x0D 0xAC is 3500, and 0x02 0x58 is 600, shown as
                // 60.0.
                Assert.Equal("3500", measureActivity._MeasureData[0]._OutputPower);
                Assert.Equal("60.0", measureActivity._MeasureData[0]._ACFrequency);
            }
            finally
            {
                // The flag and counter are static, so they are restored even when an assertion
                // fails.
                measureActivity.measureFlag = false;
                SendAndReadThread.measureReqCount = 0;
            }
        }
    }
}
