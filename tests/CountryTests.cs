/*
 * Tests the country screen: reading shows the region, system and limits, and writing sends the
 * chosen preset in a fixed register order. Writes before a read, with a bad ID or with an
 * out-of-range custom voltage, are refused without sending frames. For the 55k, choosing a system
 * relabels the regions and rescales the line voltages. OnCountryScreen wraps each test so that the
 * static permission level is always restored and the app is left on the measure screen.
 */
using System;
using System.Linq;
using System.Threading;
using PVSettingSoft7k2.Model;
using StandIn;
using Xunit;

namespace PVSettingSoft7k2.Tests
{
    public class CountryTests : App
    {
        static readonly string[] Values = { "edt_CountryOPV", "edt_CountryUPV", "edt_CountryOverFreq", "edt_CountryUnderFreq", "edt_CountryOverVoltTripTime",
            "edt_CountryUnderVoltTripTime", "edt_CountryOverFreqTripTime", "edt_CountryUnderFreqTripTime", "edt_CountryRetryTime" };

        /// <summary>Opens the named inverter's country screen (in the advanced mode unless told), runs the steps, then goes back to the measure screen.</summary>
        static void OnCountryScreen(string name, Action steps, int permissions = 999)
        {
            // Permissions is static, so the finally block resets it to 0 even when an assertion
            // fails, and later tests do not inherit the advanced mode.
            AppUtility.Permissions = permissions;
            try
            {
                Measure(name);
                Do("tap imgbtn_Menu");
                Do("tap btn_MenuCountry");
                steps();
            }
            finally
            {
                // Backing out of the country and menu screens leaves the measure screen on top,
                // where Dispose disconnects.
                AppUtility.Permissions = 0;
                while (Host.Top is CountryActivity || Host.Top is MenuActivity) Do("back");
            }
        }

        static void Read()
        {
            // Clearing first makes sure the Read_Success toast seen is from this read.
            lock (Host.Toasts) Host.Toasts.Clear();
            Do("tap btn_CountryRead");
            WaitForToast(Str(Resource.String.Read_Success), 12);
            // The progress indicator must also be gone before the fields are checked.
            WaitFor(() => !Screen.Contains("(progress)"), 2);
        }

        static string Spinner(string id, int selected, params string[] rows)
        {
            // For example, Spinner("x", 0, "220V", "230V") gives "x Spinner\n  * [0] 220V\n    [1]
            // 230V\n", with the selected row starred.
            return id + " Spinner\n" + string.Concat(rows.Select((r, i) => (i == selected ? "  * [" : "    [") + i + "] " + r + "\n"));
        }

        /// <summary>
        /// Writes is read under its lock because frames arrive from another thread.
        /// </summary>
        static int WritesSent { get { lock (Inverters.PV7200.Writes) return Inverters.PV7200.Writes.Count; } }

        [Fact]
        public void ReadShowsTheInvertersCountryAndLimits()
        {
            // The 240 set in 0xC085 is expected later as the retry time, the last entry of Values.
            Inverters.PV7200.Set(0xC08D, 30);
            Inverters.PV7200.Set(0xC085, 240);
            OnCountryScreen("PV7200", () =>
            {
                Read();
                Assert.Contains("  * [0] " + Str(Resource.String.country_Taiwan) + " 01\n", Screen);
                Assert.Contains(Spinner("sp_CountrySetting_For_Specific", 0, "220V", "230V"), Screen);
                Assert.Equal("2", Text("edt_CountryID"));
                Assert.Equal(new[] { "264", "170", "63", "57", "0.5", "0.1", "0.1", "0.1", "240" }, Values.Select(Text));
                // The 7k200 screen shows no line voltage field.
                Assert.Null(Line("edt_CountryOLV"));
            });
        }

        [Fact]
        public void WriteSendsTheChosenCountryInTheAppsOrder()
        {
            OnCountryScreen("PV7200", () =>
            {
                Read();
                // Choosing row 2 fills the fields with its preset before anything is written.
                Do("select sp_CountrySetting 2");
                Assert.Equal(new[] { "242", "194", "61.0", "58.0", "1.0", "1.0", "0.1", "0.1", "300" }, Values.Select(Text));
                int before = WritesSent;
                Do("tap btn_CountryWrtir");
                WaitForToast(Str(Resource.String.Writing_Error), 15);
                byte[][] writes;
                lock (Inverters.PV7200.Writes) writes = Inverters.PV7200.Writes.Skip(before).ToArray();
                // Nine frames are expected in exactly this address order, and the next line checks
                // that each uses function code 0x10, the Modbus write-multiple-registers code.
                Assert.Equal(new[] { 0xC081, 0xC088, 0xC08C, 0xC085, 0xC08F, 0xC093, 0xC09F, 0xC098, 0xC080 }, writes.Select(f => f[2] << 8 | f[3]));
                Assert.All(writes, f => Assert.Equal(0x10, f[1]));
                // the ID goes out as typed (it reads back one higher), the system and Vpset as read
                Assert.Equal(new[] { 2, 0, 235 }, new[] { 0xC080, 0xC09F, 0xC098 }.Select(a => (int)Inverters.PV7200.Registers[a]));
                Read();
                Assert.Contains("* [2] CNS 02", Screen);
                // On read-back, the frequencies show without a decimal ("61", not "61.0"), while
                // the trip times keep one.
                Assert.Equal(new[] { "242", "194", "61", "58", "1.0", "1.0", "0.1", "0.1", "300" }, Values.Select(Text));
            });
        }

        [Fact]
        public void WriteBeforeAnyReadSendsNothing()
        {
            OnCountryScreen("PV7200", () =>
            {
                // With permissions 0, the system spinner and the retry time field are not shown at
                // all.
                Assert.Null(Line("sp_CountrySetting"));
                Assert.Null(Line("edt_CountryRetryTime"));
                int before = WritesSent;
                Do("tap btn_CountryWrtir");
                // The refusal shows country_NoRead, with no progress indicator and no frame sent.
                WaitForToast(Str(Resource.String.country_NoRead), 2);
                Assert.DoesNotContain("(progress)", Screen);
                Assert.Equal(before, WritesSent);
            }, 0);
        }

        [Fact]
        public void WritesWithABadIdOrCustomVoltageAreRefused()
        {
            OnCountryScreen("PV7200", () =>
            {
                Read();
                int before = WritesSent;
                string refused = Str(Resource.String.Write_Success);
                // The empty ID and 253 each give the toast made of Write_Success and
                // country_Region; toasts are cleared each round, so the second ID needs its own
                // toast.
                foreach (var id in new[] { "", "253" })
                {
                    lock (Host.Toasts) Host.Toasts.Clear();
                    Do("type edt_CountryID " + id);
                    Do("tap btn_CountryWrtir");
                    WaitForToast(refused + Str(Resource.String.country_Region), 2);
                }
                Do("type edt_CountryID 2");
                // Row 4 with an OPV of 300 is refused with the country_OPV toast.
                Do("select sp_CountrySetting 4");
                Do("type edt_CountryOPV 300");
                Do("tap btn_CountryWrtir");
                WaitForToast(refused + Str(Resource.String.country_OPV), 2);
                // A one-second pause lets any late frame arrive before the count is compared.
                Thread.Sleep(1000);
                Assert.Equal(before, WritesSent);
                Assert.DoesNotContain("(progress)", Screen);
            });
        }

        [Fact]
        public void A55kOffersItsSystemsAndTheLineVoltagesFollow()
        {
            OnCountryScreen("PV55K", () =>
            {
                string taiwan = Str(Resource.String.country_Taiwan), islands = Str(Resource.String.country_PowerIsland), custom = Str(Resource.String.country_Customer);
                string[] voltages = { "edt_CountryOPV", "edt_CountryUPV", "edt_CountryOLV", "edt_CountryULV" };
                Read();
                // The 55k starts with system row 1 (277V) selected, and its region rows carry a
                // "(277V)" suffix.
                Assert.Contains(Spinner("sp_CountrySetting_For_Specific", 1, "220V", "277V", "380V", "480V", "230/400V"), Screen);
                Assert.Contains(Spinner("sp_CountrySetting", 0, taiwan + "(277V) 01", islands + "(277V) 01", "CNS(277V) 02", "CNS(277V) 03", custom), Screen);
                Assert.Equal(new[] { "305", "214", "528", "371" }, voltages.Select(Text));
                Do("select sp_CountrySetting_For_Specific 0");
                Assert.Contains(Spinner("sp_CountrySetting", 0, taiwan + " 01", islands + " 01", "CNS 02", "CNS 03", custom), Screen);
                // Each line value is about √3 times its phase value, rounded: 264 → 457, 170 →
                // 294, as 305 → 528 before.
                Assert.Equal(new[] { "264", "170", "457", "294" }, voltages.Select(Text));
                Do("select sp_CountrySetting 4");
                Do("type edt_CountryOPV 250");
                // The custom row recomputes the line value as the phase value is typed: 250 ×
                // 1.732 ≈ 433.
                Assert.Equal("433", Text("edt_CountryOLV"));
            });
        }
    }
}
