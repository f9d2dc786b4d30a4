/*
 * Checks the hidden permission level: ten taps on the version text open the level screen, where an
 * empty entry is refused and 999 is accepted, after which the country screen shows fields that
 * level 0 hides.
 */
using System.Linq;
using PVSettingSoft7k2.Model;
using StandIn;
using Xunit;

namespace PVSettingSoft7k2.Tests
{
    public class PermissionsTests : App
    {
        static void OpenCountry()
        {
            Measure("PV7200");
            Do("tap imgbtn_Menu");
            Do("tap btn_MenuCountry");
            WaitFor(() => Host.Top is CountryActivity);
        }

        [Fact]
        public void TenQuickTapsOpenTheLevelScreenAndLevel999ShowsTheAdvancedCountryFields()
        {
            try
            {
                OpenCountry();
                Assert.Null(Line("sp_CountrySetting"));
                Assert.Null(Line("edt_CountryOverVoltTripTime"));
                Disconnect();

                // Nine taps must leave MainActivity on top, and only the tenth opens the level
                // screen.
                for (int i = 0; i < 9; i++) Do("tap txt_Version");
                Assert.IsType<MainActivity>(Host.Top);
                Do("tap txt_Version");
                WaitFor(() => Host.Top is PermissionsActivity);
                Do("tap btn_PermissionsOK");
                WaitForToast(Str(Resource.String.permissions_Invalid));
                Assert.Equal(0, AppUtility.Permissions);
                Do("type edt_Permissions 999");
                Do("tap btn_PermissionsOK");
                WaitForToast(Str(Resource.String.permissions_Set));
                WaitFor(() => Host.Top is MainActivity);

                OpenCountry();
                Assert.NotNull(Line("sp_CountrySetting"));
                Assert.NotNull(Line("edt_CountryOverVoltTripTime"));
                Assert.NotNull(Line("txt_CountryReteyTime"));
            }
            finally
            {
                // Permissions is static, so it is reset to 0 even when an assertion fails, which
                // keeps other tests at the default level.
                AppUtility.Permissions = 0;
            }
        }
    }
}
