using Android.App;

namespace PVSettingSoft7k2
{
    [Activity(Label = "PermissionsActivity", Theme = "@android:style/Theme.Black.NoTitleBar.Fullscreen", ScreenOrientation = Android.Content.PM.ScreenOrientation.UserPortrait)]
    public class PermissionsActivity : Activity
    {
    }
}
