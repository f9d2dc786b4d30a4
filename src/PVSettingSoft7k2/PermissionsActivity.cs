/*
 * Lets the user type a number and, on OK, stores it as the app-wide permission level in
 * AppUtility.Permissions and closes the screen. Text that is not an integer leaves the level
 * unchanged and keeps the screen open.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using PVSettingSoft7k2.Model;

namespace PVSettingSoft7k2
{
    [Activity(Label = "PermissionsActivity", Theme = "@android:style/Theme.Black.NoTitleBar.Fullscreen", ScreenOrientation = Android.Content.PM.ScreenOrientation.UserPortrait)]
    public class PermissionsActivity : Activity
    {
        EditText edt_Permissions;
        Button btn_OK;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_permissions);
            findViews();
        }

        private void findViews()
        {
            edt_Permissions = FindViewById<EditText>(Resource.Id.edt_Permissions);
            btn_OK = FindViewById<Button>(Resource.Id.btn_PermissionsOK);
            btn_OK.Click += (e, i) =>
            {
                int level;
                // TryParse accepts surrounding spaces and a sign, so " 3 " gives 3 and "-1" is
                // accepted. An empty field or "3.5" fails.
                if (int.TryParse(edt_Permissions.Text, out level))
                {
                    AppUtility.Permissions = level;
                    Toast.MakeText(this, GetString(Resource.String.permissions_Set), ToastLength.Short).Show();
                    Finish();
                }
                else
                {
                    Toast.MakeText(this, GetString(Resource.String.permissions_Invalid), ToastLength.Short).Show();
                }
            };
        }
    }
}
