/*
 * Shows live inverter measurements on swipeable pages and links to the menu and alarm/error
 * screens. All values sit in the static _MeasureData list, which initMeasureDataList resets to a
 * single entry of empty strings. Other code fills that entry, and the page fragments copy its
 * fields into their labels. A System.Threading timer fires every 200 ms and posts a refresh of the
 * ID title and pager adapter to the UI thread. The same timer closes the waiting dialog once
 * _RetryTime is filled. OnPause and OnResume keep measureFlag matching whether the screen is in
 * front, and OnDestroy stops the timer.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Widget;
using BleConnectScanBarCode.Appdomain;
using PVSettingSoft7k2.Model;
using System;
using System.Collections.Generic;
using System.Threading;

namespace PVSettingSoft7k2
{
    [Activity(Label = "measureActivity", Theme = "@android:style/Theme.Black.NoTitleBar.Fullscreen", ScreenOrientation = Android.Content.PM.ScreenOrientation.UserPortrait)]
    public class measureActivity : FragmentActivity
    {
        /// <summary>
        /// State object passed to the timer callback. It also holds the timer itself, so OnDestroy
        /// can dispose it.
        /// </summary>
        TimerExampleState mts = new TimerExampleState();
        /// <summary>
        /// True while this screen is in the foreground: set in OnCreate and OnResume, cleared in
        /// OnPause.
        /// </summary>
        public static bool measureFlag = false;
        /// <summary>
        /// Set to true by the alarm button and to false by the error button, just before
        /// AlarmErrorActivity is opened.
        /// </summary>
        public static bool _AlarmErrorFlag = false;
        Handler measureHandler;
        public static ViewPager _MeasureViewPager;
        /// <summary>
        /// Static, so it outlives this activity. OnCreate clears it and adds one fresh entry, and
        /// every reader here uses index 0.
        /// </summary>
        public static List<MeasureData> _MeasureData = new List<MeasureData>();
        AwesomeFragmentAdapter _AwesomeFragmentAdapter;
        public static Context contextMeasure;
        Button btn_Back;
        Button btn_Alarm;
        Button btn_Error;
        ImageButton imgbtn_Menu;
        TextView txt_mIDTitle;
        TextView txt_mSmallTitle;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.SetContentView(Resource.Layout.ChartTabLayout);
            measureHandler = new Handler();
            contextMeasure = this;
            initMeasureDataList();  // 初始化資料存放模式
            findViews();
            measureFlag = true;
        }
        /// <summary>
        /// Static, defaulting to PV7k2. It sets the page total shown in the subtitle: 2 for PV7k2
        /// and 3 for PV55k.
        /// </summary>
        public static inverterType invTypeSelect = inverterType.PV7k2;
        public enum inverterType
        {
            PV7k2,
            PV55k
        }
        /// <summary>
        /// True between OnPause and OnResume. While it is set, each timer tick counts the state
        /// counter up; otherwise the counter is held at 0.
        /// </summary>
        bool _DisConnectFlag;
        /// <summary>
        /// Shown from findViews until the first entry's _RetryTime is no longer empty.
        /// </summary>
        public ProgressDialog _mProgressDialog;
        void findViews()
        {
            _MeasureViewPager = FindViewById<ViewPager>(Resource.Id.measurePager);
            _AwesomeFragmentAdapter = new AwesomeFragmentAdapter(this.SupportFragmentManager);
            _MeasureViewPager.Adapter = _AwesomeFragmentAdapter;
            _MeasureViewPager.PageSelected += _MeasureViewPager_PageSelected;
            imgbtn_Menu = FindViewById<ImageButton>(Resource.Id.imgbtn_Menu);
            imgbtn_Menu.Click += (e, i) =>
            {
                Intent _MenuIntent = new Intent(MainActivity.contextBle, typeof(MenuActivity));
                _MenuIntent.SetFlags(ActivityFlags.SingleTop);
                this.StartActivity(_MenuIntent);
            };
            btn_Back = FindViewById<Button>(Resource.Id.btn_Back);
            btn_Back.Click += (e, i) =>
            {
                // Back disconnects the shared GATT connection before closing this screen.
                GattCallBackClass.mBluetoothGatt.Disconnect();
                this.Finish();
            };
            btn_Alarm = FindViewById<Button>(Resource.Id.btn_AlarmView);
            btn_Error = FindViewById<Button>(Resource.Id.btn_ErrorView);
            btn_Alarm.Click += (e, i) =>
            {
                _AlarmErrorFlag = true;
                Intent _AlarmErrorIntent = new Intent(MainActivity.contextBle, typeof(AlarmErrorActivity));
                _AlarmErrorIntent.SetFlags(ActivityFlags.SingleTop);
                this.StartActivity(_AlarmErrorIntent);
            };
            btn_Error.Click += (e, i) =>
            {
                _AlarmErrorFlag = false;
                Intent _AlarmErrorIntent = new Intent(MainActivity.contextBle, typeof(AlarmErrorActivity));
                _AlarmErrorIntent.SetFlags(ActivityFlags.SingleTop);
                this.StartActivity(_AlarmErrorIntent);
            };

            txt_mIDTitle = FindViewById<TextView>(Resource.Id.txt_mIDTitle);
            txt_mSmallTitle = FindViewById<TextView>(Resource.Id.txt_mSmallTitle);

            // The initial subtitle shows page 1 of the total for the selected inverter type.
            switch (invTypeSelect)
            {
                case inverterType.PV7k2:
                    txt_mSmallTitle.Text = GetString(Resource.String.mainTabHost_all) + "(1/2)";
                    break;
                case inverterType.PV55k:
                    txt_mSmallTitle.Text = GetString(Resource.String.mainTabHost_all) + "(1/3)";
                    break;
            }


            System.Threading.TimerCallback timerDelegate = new System.Threading.TimerCallback(CheckStatus);

            // Due time 0 fires the first check at once, then every 200 ms on a thread-pool thread.
            // This is why CheckStatus posts its view updates to measureHandler.
            Timer stateTimer = new Timer(timerDelegate, mts, 0, 200); //每200ms刷新一次
            mts.tmr = stateTimer;

            _mProgressDialog = new ProgressDialog(this);
            _mProgressDialog.SetMessage(GetString(Resource.String.hintBackcurrent));
            _mProgressDialog.SetCancelable(false);
            _mProgressDialog.Show();
        }

        private void _MeasureViewPager_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            // ViewPager positions are zero-based, so the shown page number starts at 1; for
            // example, selecting position 1 on PV7k2 gives "(2/2)".
            int curSel = e.Position + 1;
            switch (invTypeSelect)
            {
                case inverterType.PV7k2:
                    txt_mSmallTitle.Text = GetString(Resource.String.mainTabHost_all) + "(" + curSel.ToString() + "/2)";
                    break;
                case inverterType.PV55k:
                    txt_mSmallTitle.Text = GetString(Resource.String.mainTabHost_all) + "(" + curSel.ToString() + "/3)";
                    break;
            }

        }

        void CheckStatus(Object state)
        {

            // The state is the same mts instance that was passed when the timer was created.
            TimerExampleState tsia = (TimerExampleState)state;
            if (_DisConnectFlag)
            {
                tsia.counter++;
            }
            else
            {
                tsia.counter = 0;
            }

            // Each tick re-reads the slave number for the title and notifies the pager adapter,
            // about five times a second.
            measureHandler.Post(() => {
                txt_mIDTitle.Text = "ID:" + GattCallBackClass.slaveNumber.ToString() + GetString(Resource.String.ctrlSetInformation_Next);
                _MeasureViewPager.Adapter.NotifyDataSetChanged();
            });

            // Data counts as arrived once the first entry's _RetryTime is non-empty. With the
            // initial blank entry, the dialog stays open.
            if (_MeasureData.Count > 0 && (!_MeasureData[0]._RetryTime.Equals("")) && _mProgressDialog.IsShowing)
            {
                _mProgressDialog.Dismiss();
            }
        }

        void initMeasureDataList()
        {
            // Clearing first matters because the static list may still hold values from an earlier
            // visit. The empty strings give the labels blank text and keep the waiting dialog open
            // until new data arrives.
            _MeasureData.Clear();
            _MeasureData.Add(new MeasureData()
            {
                _ACFrequency = "",
                _ACFrequencyL2 = "",
                _ACFrequencyL3 = "",
                _ACOutputCurrentL1 = "",
                _ACOutputCurrentL2 = "",
                _ACOutputCurrentL3 = "",
                _ACVoltagePhaseL1 = "",
                _ACVoltagePhaseL1L2 = "",
                _ACVoltagePhaseL2 = "",
                _ACVoltagePhaseL2L3 = "",
                _ACVoltagePhaseL3 = "",
                _ACVoltagePhaseL3L1 = "",
                _ApparentPower_S = "",
                _BatteryChargeCurrent = "",
                _BatteryDischargeCurrent = "",
                _BatteryTemperatureSalfTestVmi = "",
                _BatteryVoltage = "",
                _DC1FF = "",
                _DC1InputCurrent = "",
                _DC1InputVoltage = "",
                _DC2FF = "",
                _DC2InputCurrent = "",
                _DC2InputVoltage = "",
                _DCBusNegativeVoltage = "",
                _DCBusPositiveVoltage = "",
                _EventCode12 = "",
                _EventCode34 = "",
                _EventCode56 = "",
                _InputPowerA = "",
                _InputPowerB = "",
                _InverterHeatSinkTemperature = "",
                _InverterInternalTemperature = "",
                _OutputPower = "",
                _ReactivePower_Q = "",
                _ReconnectionTime = "",
                _S2SelfTestFmax = "",
                _S2SelfTestFmin = "",
                _S2SelfTestVmax = "",
                _S2SelfTestVmin = "",
                _SalfTestFmax = "",
                _SalfTestFmin = "",
                _SalfTestVmax = "",
                _TotalChargePower = "",
                _TotalOutputPower = "",
                _RetryTime = ""
            });
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Marks the screen as in the background, so the timer's counter starts counting up.
            _DisConnectFlag = true;
            measureFlag = false;
        }

        protected override void OnResume()
        {
            base.OnResume();
            _DisConnectFlag = false;
            measureFlag = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Disposing the timer stops further callbacks from posting to this destroyed
            // activity's views.
            mts.tmr.Dispose();
        }
    }

    public class Page17k2Fragment : Android.Support.V4.App.Fragment
    {
        string[] strTArray = new string[10];
        string[] strMArray = new string[10];
        TextView label_m01, label_m02, label_m03, label_m04, label_m05, label_m06, label_m07, label_m08, label_m09, label_m10;
        public int fmID;

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // The labels are looked up here, so update7k2View1 works only after the view has been
            // created.
            var view = inflater.Inflate(Resource.Layout.onelayout_4col_10row, container, false);
            label_m01 = view.FindViewById<TextView>(Resource.Id.label_m01);
            label_m02 = view.FindViewById<TextView>(Resource.Id.label_m02);
            label_m03 = view.FindViewById<TextView>(Resource.Id.label_m03);
            label_m04 = view.FindViewById<TextView>(Resource.Id.label_m04);
            label_m05 = view.FindViewById<TextView>(Resource.Id.label_m05);
            label_m06 = view.FindViewById<TextView>(Resource.Id.label_m06);
            label_m07 = view.FindViewById<TextView>(Resource.Id.label_m07);
            label_m08 = view.FindViewById<TextView>(Resource.Id.label_m08);
            label_m09 = view.FindViewById<TextView>(Resource.Id.label_m09);
            label_m10 = view.FindViewById<TextView>(Resource.Id.label_m10);
            return view;
        }

        /// <summary>
        /// Copies ten fields of the single data entry into the ten labels in a fixed order: DC1
        /// voltage, current and power; AC voltage, frequency and current; output and total power;
        /// then the internal and heat-sink temperatures. Does nothing while the list is empty.
        /// </summary>
        public void update7k2View1()
        {
            if (measureActivity._MeasureData.Count > 0)
            {
                label_m01.Text = (measureActivity._MeasureData[0]._DC1InputVoltage);
                label_m02.Text = (measureActivity._MeasureData[0]._DC1InputCurrent);
                label_m03.Text = (measureActivity._MeasureData[0]._InputPowerA);
                label_m04.Text = (measureActivity._MeasureData[0]._ACVoltagePhaseL1);
                label_m05.Text = (measureActivity._MeasureData[0]._ACFrequency);
                label_m06.Text = (measureActivity._MeasureData[0]._ACOutputCurrentL1);
                label_m07.Text = (measureActivity._MeasureData[0]._OutputPower);
                label_m08.Text = (measureActivity._MeasureData[0]._TotalOutputPower);
                label_m09.Text = (measureActivity._MeasureData[0]._InverterInternalTemperature);
                label_m10.Text = (measureActivity._MeasureData[0]._InverterHeatSinkTemperature);
            }
        }

    }

    /// <summary>
    /// Second page for the 7k2 type; it shows only the retry time from the shared data entry.
    /// </summary>
    public class Page27k2Fragment : Android.Support.V4.App.Fragment
    {
        TextView label_m11;
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.onelayout_4col_1row, container, false);
            label_m11 = view.FindViewById<TextView>(Resource.Id.label_m11);
            return view;
        }

        /// <summary>
        /// Uses the same empty-list guard as the first page. label_m11 is set in OnCreateView, so
        /// this must run after it.
        /// </summary>
        public void update7k2View2()
        {
            if (measureActivity._MeasureData.Count > 0)
            {
                label_m11.Text = (measureActivity._MeasureData[0]._RetryTime);
            }
        }


    }
}
