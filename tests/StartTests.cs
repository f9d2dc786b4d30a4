/*
 * Checks that the app starts on MainActivity with a Search button and a device list.
 */
using StandIn;
using Xunit;

namespace PVSettingSoft7k2.Tests
{
    public class StartTests : App
    {
        [Fact]
        public void TheLauncherOpensTheSearchScreen()
        {
            Assert.IsType<MainActivity>(Host.Top);
            Assert.Equal("Search", Text("btsearch"));
            Assert.NotNull(Line("listdevice"));
        }
    }
}
