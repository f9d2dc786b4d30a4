/*
 * Menu screen that opens the basic, country and advanced setting screens and sends two one-shot
 * commands. Each command button raises a public static flag and shows a non-cancelable progress
 * dialog. 3000 ms later, on this activity's handler, it reports failure if the flag is still set
 * or success if it was cleared in the meantime, then clears it. contextMenu exposes the live
 * instance and is nulled on back.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using System;

namespace PVSettingSoft7k2
{
    [Activity(Label = "MenuActivity", Theme = "@android:style/Theme.Black.NoTitleBar.Fullscreen", ScreenOrientation = Android.Content.PM.ScreenOrientation.UserPortrait)]
    public class MenuActivity : Activity
    {
        private Handler _MenuHandler;
        /// <summary>
        /// Holds this instance from OnCreate until OnBackPressed clears it.
        /// </summary>
        public static Activity contextMenu;

        public static bool _AdvAutoOffsetFlag = false;
        public static bool _QuickReconnFlag = false;
        Button btn_Basic, btn_Country, btn_Advanced, btn_AutoOffset, btn_QuickReconnect, btn_Back;
        ProgressDialog _MenuProgressDialog;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_menu);
            contextMenu = this;
            _MenuHandler = new Handler();
            findViews();
        }

        public override void OnBackPressed()
        {
            contextMenu = null;
            base.OnBackPressed();
        }

        private void findViews()
        {
            btn_Basic = FindViewById<Button>(Resource.Id.btn_MenuBasic);
            btn_Country = FindViewById<Button>(Resource.Id.btn_MenuCountry);
            btn_Advanced = FindViewById<Button>(Resource.Id.btn_MenuAdvanced);
            btn_AutoOffset = FindViewById<Button>(Resource.Id.btn_MenuAutoOffset);
            btn_QuickReconnect = FindViewById<Button>(Resource.Id.btn_MenuQuickReconnect);
            btn_Back = FindViewById<Button>(Resource.Id.btn_MenuBack);

            btn_Basic.Click += (e, i) => { startSetting(typeof(BasicActivity)); };
            btn_Country.Click += (e, i) => { startSetting(typeof(CountryActivity)); };
            btn_Advanced.Click += (e, i) => { startSetting(typeof(AdvancedActivity)); };
            btn_AutoOffset.Click += Btn_AutoOffset_Click;
            btn_QuickReconnect.Click += Btn_QuickReconnect_Click;
            // The on-screen back button runs the same path as the system back key, so contextMenu
            // is cleared either way.
            btn_Back.Click += (e, i) => { OnBackPressed(); };

            _MenuProgressDialog = new ProgressDialog(this);
        }

        private void startSetting(Type setting)
        {
            // The intent is built on MainActivity.contextBle. SingleTop reuses the target if it is
            // already on top instead of stacking another copy.
            Intent _SettingIntent = new Intent(MainActivity.contextBle, setting);
            _SettingIntent.SetFlags(ActivityFlags.SingleTop);
            this.StartActivity(_SettingIntent);
        }

        private void Btn_AutoOffset_Click(object sender, EventArgs e)
        {
            showSending();
            _AdvAutoOffsetFlag = true;
            _MenuHandler.PostDelayed(() =>
            {
                // Reading the flag after 3 s is the whole check: it is still true only if nothing
                // cleared it, and showResult reports that as a failure. Resetting it afterwards
                // readies the next press.
                showResult(_AdvAutoOffsetFlag);
                _AdvAutoOffsetFlag = false;
            }, 3000);
        }

        private void Btn_QuickReconnect_Click(object sender, EventArgs e)
        {
            showSending();
            _QuickReconnFlag = true;
            _MenuHandler.PostDelayed(() =>
            {
                showResult(_QuickReconnFlag);
                _QuickReconnFlag = false;
            }, 3000);
        }

        private void showSending()
        {
            _MenuProgressDialog.SetMessage(GetString(Resource.String.menu_Sending));
            // Non-cancelable, so the user cannot leave the wait early; only the delayed callback
            // dismisses it.
            _MenuProgressDialog.SetCancelable(false);
            _MenuProgressDialog.Show();
        }

        //旗標仍在 = 變流器沒有回應
        private void showResult(bool stillWaiting)
        {
            _MenuProgressDialog.Dismiss();
            String str = GetString(stillWaiting ? Resource.String.menu_CommandFail : Resource.String.menu_CommandSuccess);
            Toast.MakeText(this, str, ToastLength.Short).Show();
        }
    }
}
