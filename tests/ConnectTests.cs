/*
 * Covers the device search, opening the right measure screen for each model, disconnecting, and
 * refusing an inverter whose ID register is set to 0x00FF. The search tests read the printed
 * screen for disabled states and listed names. The disconnect tests also check that the closed
 * screen's timer has stopped.
 */
using System.Linq;
using System.Threading;
using Android.Bluetooth;
using Android.Widget;
using BleConnectScanBarCode.Appdomain;
using SolarSettingTools_2.Function;
using StandIn;
using Xunit;

namespace PVSettingSoft7k2.Tests
{
    public class ConnectTests : App
    {
        [Fact]
        public void SearchListsTheNamedInvertersWhileTheListIsDisabled()
        {
            // The screen printed right after the tap shows both the list and the button disabled
            // while the search runs.
            var screen = Do("tap btsearch");
            Assert.Contains("listdevice ListView (disabled)", screen);
            Assert.Contains("btsearch Button \"Search\" (disabled)", screen);
            WaitForToast(Str(Resource.String.connectSearch));
            // The names appear within 4 s while the list still refuses taps, and the list is
            // enabled within a further 6 s.
            WaitFor(() => Screen.Contains("PV7200") && Screen.Contains("PV55K"), 4);
            Assert.Contains("(disabled)", Line("listdevice"));
            WaitFor(() => !Line("listdevice").Contains("disabled"), 6);
            Assert.Contains("PV7200 | " + Inverters.PV7200.Address, Screen);
            Assert.Contains("PV55K | " + Inverters.PV55K.Address, Screen);
            // A device without a name is never listed.
            Assert.DoesNotContain(Inverters.Unnamed.Address, Screen);

            // with Bluetooth turned off a search asks to turn it on, and the screen can still be left
            BluetoothAdapter.DefaultAdapter.Disable();
            screen = Do("tap btsearch");
            Assert.Contains("btsearch Button", screen);
            Assert.DoesNotContain("(disabled)", screen);
            Assert.DoesNotContain("PV7200", screen);
            // Ten taps on the version text are expected to open PermissionsActivity within 2 s.
            for (int i = 0; i < 10; i++) Do("tap txt_Version");
            WaitFor(() => Host.Top is PermissionsActivity, 2);
        }

        [Fact]
        public void EachModelOpensItsOwnMeasureScreenAndBackDisconnects()
        {
            Measure("PV7200");
            Assert.IsType<measureActivity>(Host.Top);
            Assert.Equal("ID:2" + Str(Resource.String.ctrlSetInformation_Next), Text("txt_mIDTitle"));
            var title = Title();
            Do("tap btn_Back");
            WaitForToast(Str(Resource.String.DisconnectString));
            WaitFor(() => Host.Top is MainActivity && !SendAndReadThread.sendThread.IsAlive);
            // Disconnecting resets the static machine type to none, so the next connection starts
            // with no model chosen.
            Assert.Equal(GattCallBackClass.machType.none, GattCallBackClass.Machine_Type);
            AssertNoLongerUpdated(title);

            // a 55k next in the same run is identified through its own characteristic
            Measure("PV55K");
            Assert.IsType<MeasureActivity_55K_LV2>(Host.Top);
            Assert.Equal("ID:5" + Str(Resource.String.realtime_data), Text("txt_mIDTitle"));
            title = Title();
            // The toasts are cleared so the wait below needs a new disconnect toast, not the one
            // left from the 7k200.
            lock (Host.Toasts) Host.Toasts.Clear();
            Do("back");
            WaitForToast(Str(Resource.String.DisconnectString));
            WaitFor(() => Host.Top is MainActivity && !SendAndReadThread.sendThread.IsAlive);
            AssertNoLongerUpdated(title);
        }

        static TextView Title()
        {
            TextView title = null;
            // The view is captured on the UI thread and read by the caller after OnUi has run.
            Host.OnUi(() => title = Host.Top.FindViewById<TextView>(Resource.Id.txt_mIDTitle));
            return title;
        }

        /// <summary>The closed measure screen's 200 ms timer no longer rewrites its title.</summary>
        static void AssertNoLongerUpdated(TextView title)
        {
            Host.OnUi(() => title.Text = "");
            // 600 ms spans three ticks of the 200 ms timer, so a timer still running would have
            // rewritten the emptied title.
            Thread.Sleep(600);
            string text = null;
            Host.OnUi(() => text = title.Text);
            Assert.Equal("", text);
        }

        [Fact]
        public void AnInverterWithIdZeroIsRefused()
        {
            Inverters.PV7200.Set(0xC080, 0x00FF);
            Connect("PV7200");
            WaitForToast(Str(Resource.String.disability));
            WaitFor(() => !Screen.Contains("(progress)"), 2);
            Assert.IsType<MainActivity>(Host.Top);
            // Exactly one refusal toast is expected, with the app still on the main screen.
            Assert.Equal(1, Host.Toasts.Count(t => t == Str(Resource.String.disability)));
        }
    }
}
