using Android.App;

namespace PVSettingSoft7k2
{
    [Activity(Label = "MenuActivity", Theme = "@android:style/Theme.Black.NoTitleBar.Fullscreen", ScreenOrientation = Android.Content.PM.ScreenOrientation.UserPortrait)]
    public class MenuActivity : Activity
    {
        public static Activity contextMenu;
        public static bool _AdvAutoOffsetFlag = false;
        public static bool _QuickReconnFlag = false;
    }
}
