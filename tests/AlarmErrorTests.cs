/*
 * Checks the alarm and error lists: a status register shows one row per set bit, and rows
 * disappear when the bits clear while the list is open. On the 55k, the alarm button also appends
 * one line to a log file in the personal folder.
 */
using System;
using System.IO;
using StandIn;
using Xunit;

namespace PVSettingSoft7k2.Tests
{
    public class AlarmErrorTests : App
    {
        [Fact]
        public void A7k200ListsItsAlarmBitsUntilTheyClear()
        {
            // 0x0005 has bits 0 and 2 set, so exactly rows [0] A01 and [1] A03 are expected, with
            // no row [2].
            Inverters.PV7200.Set(0xC000, 0x0005);
            Measure("PV7200");
            Do("tap btn_AlarmView");
            Assert.Equal(Str(Resource.String.jc_txt_alarmStatus), Text("txt_AlErsTitle"));
            WaitForScreen("[0] A01 | C000 bit 0");
            Assert.Contains("[1] A03 | C000 bit 2", Screen);
            Assert.DoesNotContain("[2]", Screen);
            Inverters.PV7200.Set(0xC000, 0);
            WaitFor(() => !Screen.Contains("[0]"));
            Do("tap btn_AErsBack");
            WaitFor(() => Host.Top is measureActivity);
        }

        [Fact]
        public void A55kListsItsErrorBitAndLogsOnAlarm()
        {
            var log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Measure55K_Log.txt");
            // A missing log counts as zero lines, so the check below also works on the first run.
            int lines = File.Exists(log) ? File.ReadAllLines(log).Length : 0;
            // 0x0100 sets bit 8 only, hence the single row E25 | C011 bit 8.
            Inverters.PV55K.Set(0xC011, 0x0100);
            Measure("PV55K");
            Do("tap btn_Alarm");
            // One tap must add exactly one line. The new line sits at index lines and holds 610,
            // 615, 620 and 625, the first four live values the 55k measure screen shows.
            Assert.Equal(lines + 1, File.ReadAllLines(log).Length);
            Assert.Contains(",610,615,620,625,", File.ReadAllLines(log)[lines]);
            Do("back");
            WaitFor(() => Host.Top is MeasureActivity_55K_LV2);
            Do("tap btn_Error");
            Assert.Equal(Str(Resource.String.jc_txt_errorStatus), Text("txt_AlErsTitle"));
            WaitForScreen("[0] E25 | C011 bit 8");
            Assert.DoesNotContain("[1]", Screen);
            Do("back");
            WaitFor(() => Host.Top is MeasureActivity_55K_LV2);
        }
    }
}
