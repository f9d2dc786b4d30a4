/*
 * Drives the advanced settings screen of both inverter models against simulated inverters. Each
 * test connects, opens the screen through the menu, taps Read or Write, and then checks the fields
 * shown, the frames the inverter received and its registers. Waits rely on counting a toast before
 * and after a tap, so a matching toast left from an earlier tap cannot end a wait. After a write
 * with a new serial number, the app returns to the main screen, so the test waits for that before
 * it reconnects.
 */
using System.Linq;
using Android.Widget;
using SolarSettingTools_2.Function;
using StandIn;
using Xunit;

namespace PVSettingSoft7k2.Tests
{
    public class AdvancedTests : App
    {
        /// <summary>
        /// Measure returns only once the measure screen shows its first values, so the menu taps
        /// that follow land on that screen.
        /// </summary>
        static void OpenAdvanced(string name)
        {
            Measure(name);
            Do("tap imgbtn_Menu");
            Do("tap btn_MenuAdvanced");
        }

        /// <summary>Taps the button and waits for one more of this toast (Read shows after 8 s, Write after 7 s, 10 s on a 55k).</summary>
        static void TapForToast(string id, int toast, double seconds = 12)
        {
            var text = Str(toast);
            int before;
            // Toasts is read under its lock, and the wait below needs the count to rise above this
            // number, so an identical toast from an earlier read does not satisfy it.
            lock (Host.Toasts) before = Host.Toasts.Count(t => t == text);
            Do("tap " + id);
            WaitFor(() => { lock (Host.Toasts) return Host.Toasts.Count(t => t == text) > before; }, seconds);
        }

        /// <summary>
        /// The texts come back in the order of the ids, so one assertion can compare them against
        /// an expected array.
        /// </summary>
        static string[] Texts(params string[] ids) { return ids.Select(Text).ToArray(); }

        [Fact]
        public void ReadShowsTheSettingsOfA7k200()
        {
            // The registers are set before connecting so that the read picks them up.
            Inverters.PV7200.Set(0xC081, 0xA517);
            Inverters.PV7200.Set(0xC099, 0x0600);
            Inverters.PV7200.Set(0xC0B1, 55);
            OpenAdvanced("PV7200");
            TapForToast("btn_AdvSettingRead", Resource.String.AdvReadSucceed);
            Assert.Equal(new[] { "SunCo", "7K2-TL", "7K2A210300001", "123456", "-5" },
                Texts("edt_AdvCompeny", "edt_AdvModel", "edt_AdvMachNum", "edt_AdvKWH", "edt_AdvK2"));
            // The radio group's line is expected to end with the checked mark after the read.
            Assert.EndsWith("[x]", Line("rbg_AdvAB1"));
            // The expected strings pair one to one, in order, with the ten option buttons listed
            // below.
            Assert.Equal(new[] { Resource.String.AdvModbusFormatDisable, Resource.String.AdvInputResisSensitivity30K, Resource.String.AdvLowPassFilterDisable,
                    Resource.String.AdvCurrentGain75, Resource.String.AdvIsland100, Resource.String.AdvLowPassFilterDisable, Resource.String.AdvLowPassFilterEnable,
                    Resource.String.AdvEPOEnable, Resource.String.AdvMethodType2, Resource.String.AdvMethodType2 }.Select(Str),
                Texts("btn_AdvModbusFormat", "btn_AdvInputResisSensitivity", "btn_AdvLowPassFilter", "btn_AdvCurrentGain", "btn_AdvIsland",
                    "btn_AdvInputResDetect", "btn_AdvOutputLeakageCurrentDetect", "btn_AdvEPO", "btn_AdvOutputLeakageCurrentDetectMethod", "btn_AdvInputResDetectMethod"));
            // The Vpset spinner is expected to have row 2 selected.
            Assert.Contains("* [2] 1.07", Screen);
            // the app hides the kW limit row (20220620); its field still holds what was read
            string kwLimit = null;
            // The field is read inside Host.OnUi and copied out; the 55 set in 0xC0B1 is expected
            // here as "5.5".
            Host.OnUi(() => kwLimit = Host.Top.FindViewById<EditText>(Resource.Id.edt_AdvKWLimit).Text);
            Assert.Equal("5.5", kwLimit);
            Disconnect();
        }

        [Fact]
        public void WriteStoresTheNewValuesAndANewSerialNumberDropsTheLink()
        {
            var pv = Inverters.PV7200;
            pv.Set(0xC099, 0x0003);
            OpenAdvanced("PV7200");
            TapForToast("btn_AdvSettingRead", Resource.String.AdvReadSucceed);
            // Edits go in before Write in this order; the row chosen in sp_AdvVpset is checked
            // again on the next read as "* [4] 1.09".
            foreach (var command in new[] { "type edt_AdvModel NEWMODEL", "type edt_AdvCompeny ACME", "type edt_AdvKWH 4000000", "type edt_AdvK2 -12",
                "type edt_AdvMachNum 7K2B2203000123", "tap btn_AdvModbusFormat", "tap btn_AdvEPO", "tap btn_AdvOVR", "select sp_AdvVpset 4" })
                Do(command);
            TapForToast("btn_AdvSettingWrite", Resource.String.AdvSettingWriting2);
            // Each frame is reduced to bytes 1 to 3, so a frame carrying 10 C0 81 there gives
            // 0x10C081 and prints as "10C081". The list is compared in order, so any change in the
            // app's write sequence fails here.
            lock (pv.Writes)
                Assert.Equal(new[] { "10C081", "10C0B2", "10C0B1", "64CF01", "10C09D", "10C0B7", "10C098", "10C086", "10C0CC", "10C0D0" },
                    pv.Writes.Select(f => (f[1] << 16 | f[2] << 8 | f[3]).ToString("X6")));
            // 0xFFF4 is -12 as a 16-bit two's-complement value, matching the -12 typed into
            // edt_AdvK2. 0xC099 keeps the low byte 03 it held before the read, while its high byte
            // goes from 00 to 01.
            Assert.Equal(new[] { 0x4017, 0x0103, 0xFFF4, 72 }, new[] { pv.Registers[0xC081], (int)pv.Registers[0xC099], pv.Registers[0xC086], pv.Registers[0xC0B1] });
            // The new serial number ends the link, so the test waits for the main screen and a
            // finished sending thread before reconnecting.
            WaitFor(() => Host.Top is MainActivity && !SendAndReadThread.sendThread.IsAlive);

            // A second read over a fresh connection shows the values come from the inverter, not
            // from fields left on the screen.
            OpenAdvanced("PV7200");
            TapForToast("btn_AdvSettingRead", Resource.String.AdvReadSucceed);
            Assert.Equal(new[] { "NEWMODEL", "ACME", "4000000", "-12", "7K2B2203000123", Str(Resource.String.AdvModbusFormatEnable),
                    Str(Resource.String.AdvEPODisable), Str(Resource.String.AdvLowPassFilterEnable) },
                Texts("edt_AdvModel", "edt_AdvCompeny", "edt_AdvKWH", "edt_AdvK2", "edt_AdvMachNum", "btn_AdvModbusFormat", "btn_AdvEPO", "btn_AdvOVR"));
            Assert.Contains("* [4] 1.09", Screen);
            Disconnect();
        }

        [Fact]
        public void WriteBeforeReadOrWithABadSerialNumberIsRefused()
        {
            OpenAdvanced("PV7200");
            // A write before any read is expected to fail with the AdvSettingWriteFail toast.
            Do("tap btn_AdvSettingWrite");
            WaitForToast(Str(Resource.String.AdvSettingWriteFail), 2);
            TapForToast("btn_AdvSettingRead", Resource.String.AdvReadSucceed);
            // This serial number is shorter than the 13 characters read earlier, and the refusal
            // toast joins AdvSettingWriting1 and AdvSettingMachineNumber.
            Do("type edt_AdvMachNum 7K2A2103000");
            Do("tap btn_AdvSettingWrite");
            WaitForToast(Str(Resource.String.AdvSettingWriting1) + Str(Resource.String.AdvSettingMachineNumber), 2);
            // Neither refusal may show a progress indicator or send any frame.
            Assert.DoesNotContain("(progress)", Screen);
            Assert.Empty(Inverters.PV7200.Writes);
            Disconnect();
        }

        [Fact]
        public void A55kReadsAndWritesTheScanInterval()
        {
            OpenAdvanced("PV55K");
            TapForToast("btn_AdvSettingRead", Resource.String.AdvReadSucceed);
            Assert.Equal("60", Text("edt_AdvScanBetween"));
            Do("type edt_AdvScanBetween 120");
            // The 55k write is given 15 seconds instead of the default 12.
            TapForToast("btn_AdvSettingWrite", Resource.String.AdvSettingWriting2, 15);
            // 0xC09E is expected to hold the typed 120, and 0xC09D and 0xC099 to be zero.
            Assert.Equal(new[] { 0x0000, 120, 0x0000 }, new[] { Inverters.PV55K.Registers[0xC09D], Inverters.PV55K.Registers[0xC09E], Inverters.PV55K.Registers[0xC099] }.Select(r => (int)r));
            Disconnect();
        }
    }
}
