/*
 * Shows a full-screen landscape list of alarm or error entries held in the shared static aeItem
 * list. On creation it reads the measure screen's _AlarmErrorFlag for the current Machine_Type.
 * That flag picks the title, sets bAlarmRead or bErrorRead, and binds an alErStatus adapter over
 * aeItem. Code that changes aeItem can call refreshAE to redraw the list on the UI thread. Leaving
 * the screen clears both flags and contextAlEr and finishes the activity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using PVSettingSoft7k2;
using PVtest.Model;
using System;
using System.Collections.Generic;
using static BleConnectScanBarCode.Appdomain.GattCallBackClass;

namespace PVSettingSoft7k2
{
    [Activity(Label = "AlarmErrorActivity", Theme = "@android:style/Theme.Black.NoTitleBar.Fullscreen", ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape)]
    public class AlarmErrorActivity : Activity
    {
        /// <summary>
        /// Static and created in OnCreate, so refreshAE can post through it only after an instance
        /// has been created.
        /// </summary>
        static Handler _AEhandle;
        ListView listviewAE;
        Button btn_Back;
        TextView txt_AlErSTitle;
        /// <summary>
        /// Both are set in findViews and both are cleared in OnPause, so at most one stays true
        /// while this screen is open.
        /// </summary>
        public static bool bAlarmRead = false, bErrorRead = false;
        public static List<_AEItem> aeItem = new List<_AEItem>();
        static alErStatus itemAdapterAE;
        

        public static Context contextAlEr;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.alertError);
            contextAlEr = this;
            _AEhandle = new Handler();
            findViews();
        }
        private void findViews()
        {
            listviewAE = FindViewById<ListView>(Resource.Id.list_AErs);
            txt_AlErSTitle = FindViewById<TextView>(Resource.Id.txt_AlErsTitle);

            // Only the two known machine types set the title, adapter and read flag. For any other
            // type the static adapter keeps whatever it already held.
            if (Machine_Type == machType._7k200)
            {
                if (measureActivity._AlarmErrorFlag == true)
                {
                    txt_AlErSTitle.Text = GetString(Resource.String.jc_txt_alarmStatus);
                    itemAdapterAE = new alErStatus(this, aeItem);
                    bAlarmRead = true;
                }
                else if (measureActivity._AlarmErrorFlag == false)
                {
                    txt_AlErSTitle.Text = GetString(Resource.String.jc_txt_errorStatus);
                    itemAdapterAE = new alErStatus(this, aeItem);
                    bErrorRead = true;
                }
            }
            else if (Machine_Type == machType._55k)
            {
                if (MeasureActivity_55K_LV2._AlarmErrorFlag == true)
                {
                    txt_AlErSTitle.Text = GetString(Resource.String.jc_txt_alarmStatus);
                    itemAdapterAE = new alErStatus(this, aeItem);
                    bAlarmRead = true;
                }
                else if (MeasureActivity_55K_LV2._AlarmErrorFlag == false)
                {
                    txt_AlErSTitle.Text = GetString(Resource.String.jc_txt_errorStatus);
                    itemAdapterAE = new alErStatus(this, aeItem);
                    bErrorRead = true;
                }
            }

            listviewAE.Adapter = itemAdapterAE;

            btn_Back = FindViewById<Button>(Resource.Id.btn_AErsBack);
            btn_Back.Click += (e, i) =>
            {
                // Back calls OnPause directly, which resets the flags and finishes the activity.
                OnPause();
            };
        }

        /// <summary>
        /// Posts NotifyDataSetChanged onto the handler's thread so the adapter reloads aeItem from
        /// the UI thread. _AEhandle and itemAdapterAE are null until OnCreate has run.
        /// </summary>
        public static void refreshAE()
        {
            _AEhandle.Post(() =>
            {
                itemAdapterAE.NotifyDataSetChanged();
            });
        }

        /// <summary>
        /// Every pause closes this screen, not just Back, because Finish is called here.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            bAlarmRead = false;
            bErrorRead = false;
            contextAlEr = null;
            this.Finish();
        }
    }

    /// <summary>
    /// One row of the alarm/error list: a code string and its name.
    /// </summary>
    public class _AEItem
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
