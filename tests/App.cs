using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using PVSettingSoft7k2;
using SolarSettingTools_2.Function;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PVSettingSoft7k2.Tests
{
    /// <summary>Drives the app in the stand-in host as a user does: typed commands, the printed screen, toasts.</summary>
    public abstract class App : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test starts its own host.
        /// </summary>
        protected App() { Host.Start(typeof(MainActivity).Assembly); }

        public void Dispose()
        {
            // Disconnect waits for the sending thread to end, and runs here before the host stops.
            if (Host.Top is measureActivity || Host.Top is MeasureActivity_55K_LV2) Disconnect();
            Host.Stop();
            Assert.Empty(Host.Crashes);
        }

        protected static string Do(string command) { return Host.Command(command); }

        protected static string Screen { get { return Host.Screen(); } }

        protected static void WaitFor(Func<bool> condition, double seconds = 15)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                // On timeout, the exception carries the current screen to show where the app
                // stood.
                if (clock.Elapsed.TotalSeconds > seconds) throw new TimeoutException("still waiting; the screen is\n" + Screen);
                Thread.Sleep(100);
            }
        }

        protected static void WaitForScreen(string text, double seconds = 15) { WaitFor(() => Screen.Contains(text), seconds); }

        protected static void WaitForToast(string text, double seconds = 15) { WaitFor(() => { lock (Host.Toasts) return Host.Toasts.Contains(text); }, seconds); }

        /// <summary>The line of the screen that shows this view.</summary>
        protected static string Line(string id) { return Screen.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(id + " ")); }

        /// <summary>
        /// Takes the text between the first and last double quote of the view's line, so label_m11
        /// TextView "300" gives 300. Returns null when the view is not on screen.
        /// </summary>
        protected static string Text(string id) { var line = Line(id); return line == null ? null : line.Substring(line.IndexOf('"') + 1, line.LastIndexOf('"') - line.IndexOf('"') - 1); }

        protected static string Str(int id) { return Host.Top.GetString(id); }

        /// <summary>Search, then tap the named inverter once the list takes taps again.</summary>
        protected static void Connect(string name)
        {
            Do("tap btsearch");
            // Rows look like "[n] name | address", and the list must be enabled again before a tap
            // on an item is made.
            WaitFor(() => !Line("listdevice").Contains("disabled") && Screen.Contains("] " + name + " "), 10);
            var row = Screen.Split('\n').Select(l => l.Trim()).First(l => l.Contains("] " + name + " "));
            // From "[1] PV55K | ..." this takes "1", the list index to tap.
            Do("item listdevice " + row.Substring(1, row.IndexOf(']') - 1));
        }

        /// <summary>Connect and wait for the measure screen to show its first values.</summary>
        protected static void Measure(string name)
        {
            Connect(name);
            WaitFor(() => (Host.Top is measureActivity || Host.Top is MeasureActivity_55K_LV2) && !Screen.Contains("(progress)"), 20);
        }

        protected static void Disconnect()
        {
            while (!(Host.Top is measureActivity || Host.Top is MeasureActivity_55K_LV2)) Do("back");
            // The back button ids differ in case: btn_Back on the 7k200 measure screen and
            // btn_back on the 55k one.
            Do("tap " + (Host.Top is measureActivity ? "btn_Back" : "btn_back"));
            // sendThread is null when no connection was ever started.
            WaitFor(() => Host.Top is MainActivity && (SendAndReadThread.sendThread == null || !SendAndReadThread.sendThread.IsAlive));
        }
    }
}
