/*
 * Tests the menu screen, reached from the PV7200 measure screen, through the App harness, where Do
 * acts on the UI and WaitFor polls Host.Top or toasts. They check that each settings screen opens
 * and returns, that finishing a screen with a pending read drops the read and frees the screen,
 * and that two commands toast success or failure depending on whether the inverter answers.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using StandIn;
using Xunit;

namespace PVSettingSoft7k2.Tests
{
    public class MenuTests : App
    {
        [Fact]
        public void TheMenuOpensEachSettingsScreen()
        {
            Measure("PV7200");
            Do("tap imgbtn_Menu");
            Assert.IsType<MenuActivity>(Host.Top);
            foreach (var button in Screens)
            {
                Open(button);
                // Substring(8) strips the eight-character btn_Menu prefix, so tapping
                // btn_MenuCountry must open a screen whose type name contains Country.
                Assert.Contains(button.Substring(8), Host.Top.GetType().Name);
                Do("back");
                WaitFor(() => Host.Top is MenuActivity);
            }
            Do("tap btn_MenuBack");
            WaitFor(() => Host.Top is measureActivity);
            Assert.Null(MenuActivity.contextMenu);
        }

        [Fact]
        public void LeavingASettingsScreenDropsItsPendingReadAndFreesTheScreen()
        {
            Measure("PV7200");
            Do("tap imgbtn_Menu");
            // ToList runs LeaveUnread for all three screens now, before any read starts, and keeps
            // only weak references to them.
            var left = Screens.Select(LeaveUnread).ToList();
            var reads = new[] { "btn_BasicRead", "btn_CountryRead", "btn_AdvSettingRead" };
            for (int i = 0; i < 3; i++)
            {
                Open(Screens[i]);
                Do("tap " + reads[i]);
                // the home button pauses the screen while its read is on; its OnPause finishes it
                Host.OnUi(() => Host.Top.Finish());
                WaitFor(() => Host.Top is MenuActivity);
            }
            // The wait gives any timer left by the finished screens time to fire, and none of them
            // may raise a toast starting with Read.
            Thread.Sleep(8500);
            lock (Host.Toasts) Assert.DoesNotContain(Host.Toasts, t => t.StartsWith("Read"));
            // Several collect-and-finalize rounds let the weak references clear before they are
            // checked.
            for (int i = 0; i < 3; i++) { GC.Collect(); GC.WaitForPendingFinalizers(); }
            Assert.All(left, screen => Assert.False(screen.IsAlive));
        }

        static readonly string[] Screens = { "btn_MenuBasic", "btn_MenuCountry", "btn_MenuAdvanced" };

        static void Open(string button)
        {
            Do("tap " + button);
            WaitFor(() => !(Host.Top is MenuActivity));
        }

        /// <summary>Opens the screen and goes back without a read; the screen's timer must not keep it.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static WeakReference LeaveUnread(string button)
        {
            Open(button);
            WeakReference screen = null;
            // The weak reference is taken on the UI thread, and NoInlining keeps this frame apart
            // from the caller's, so the test holds the screen only weakly.
            Host.OnUi(() => screen = new WeakReference(Host.Top));
            Do("back");
            WaitFor(() => Host.Top is MenuActivity);
            return screen;
        }

        [Fact]
        public void CommandsReportWhetherTheInverterAnswered()
        {
            Measure("PV7200");
            Do("tap imgbtn_Menu");
            Assert.Contains("(progress) " + Str(Resource.String.menu_Sending), Do("tap btn_MenuAutoOffset"));
            WaitForToast(Str(Resource.String.menu_CommandSuccess), 5);
            Assert.Contains(Inverters.PV7200.Writes, f => f.Take(6).SequenceEqual(new byte[] { 0xFF, 0x64, 0xDF, 0x02, 0x85, 0x6A }));
            // Clearing the toasts stops the first success toast from satisfying the next wait.
            lock (Host.Toasts) Host.Toasts.Clear();
            Do("tap btn_MenuQuickReconnect");
            WaitForToast(Str(Resource.String.menu_CommandSuccess), 5);
            Assert.Contains(Inverters.PV7200.Writes, f => f.Take(6).SequenceEqual(new byte[] { 0xFF, 0x64, 0xDF, 0x0A, 0x15, 0x23 }));

            // With the inverter silent, the command must end in the fail toast and leave the
            // auto-offset flag false.
            Inverters.PV7200.Answering = false;
            Do("tap btn_MenuAutoOffset");
            WaitForToast(Str(Resource.String.menu_CommandFail), 5);
            Assert.False(MenuActivity._AdvAutoOffsetFlag);
            Inverters.PV7200.Answering = true;
        }
    }
}
