/*
 * Checks the 55k basic settings read, including how a read broken off mid-sequence resets, and the
 * lookup that turns a phase voltage into its line voltage from loaded tables.
 */
using PVSettingSoft7k2.Function;
using SolarSettingTools_2.Function;
using StandIn;
using Xunit;

namespace PVSettingSoft7k2.Tests
{
    public class BasicTests : App
    {
        [Fact]
        public void ReadShowsThe55kBasicSettingsAndAFailedReadStartsOver()
        {
            Measure("PV55K");
            Do("tap imgbtn_Menu");
            Do("tap btn_MenuBasic");
            Do("tap btn_BasicRead");
            // The inverter stops answering only once the request counter reaches Request5, so the
            // failure strikes partway through the sequence.
            WaitFor(() => SendAndReadThread.basicReadCmd >= SendAndReadThread.sendBasicReadCmd.Request5, 5);
            Inverters.PV55K.Answering = false;
            WaitForToast(Str(Resource.String.jc_txt_readFailed), 10);
            // After the failure, the counter is expected back at Request1 and txtID is left empty.
            Assert.Equal(SendAndReadThread.sendBasicReadCmd.Request1, SendAndReadThread.basicReadCmd);
            Assert.Equal("", Text("txtID"));

            Inverters.PV55K.Answering = true;
            Do("tap btn_BasicRead");
            WaitForToast(Str(Resource.String.jc_txt_readSuccessed), 10);
            // Pairs of view id and expected text, checked two at a time below.
            var expected = new[] { "txtID", "5", "txtCompany", "SunCo", "txtModel", "55K-TL", "txtMachNum", "55KB2103000021",
                "txtOPV", "305", "txtOLV", "528V", "txtUPV", "214", "txtULV", "371V", "txtOVTT", "0.1", "txtUVTT", "0.1",
                "txtOF", "63", "txtUF", "57", "txtOFTT", "0.1", "txtUFTT", "0.1", "txtRetryTime", "180",
                "txtDSPVer", "DSP1.02", "txtMCUVer", "M1.5", "txtPVInputMode", "Parallel" };
            for (int i = 0; i < expected.Length; i += 2) Assert.Equal(expected[i + 1], Text(expected[i]));
        }

        [Fact]
        public void VoltageConverterGivesTheLineVoltageOfATableEntryOnly()
        {
            var fc = new FunctionClass();
            // Before ReadVoltTalbe loads the tables, no entry matches and the result is "".
            Assert.Equal("", fc.VoltageConverter("264", fc.getVoltTable(0), fc.getVoltTable(1)));
            fc.ReadVoltTalbe(Host.Top);
            // After loading, 264 maps to 457; 375 is not an entry in tables 2 and 3, so that
            // lookup gives "".
            Assert.Equal("457", fc.VoltageConverter("264", fc.getVoltTable(0), fc.getVoltTable(1)));
            Assert.Equal("", fc.VoltageConverter("375", fc.getVoltTable(2), fc.getVoltTable(3)));
        }
    }
}
