/*
 * Two Android screens show live measurement readings that are kept in a static list of
 * MeasureData55K holding one record. Each activity first seeds its list with a single record whose
 * fields are all empty. It then starts a 200 ms System.Threading.Timer whose callback posts a
 * UI-thread refresh through a Handler. MeasureActivity_55K copies the record straight into its
 * labels. MeasureActivity_55K_LV2 splits the labels over two fragments in a ViewPager and
 * refreshes them by calling NotifyDataSetChanged, which PageAll_FragmentAdapter turns into
 * per-page update calls from GetItemPosition. The Back button disconnects the shared GATT
 * connection and closes the screen, while Menu, Alarm and Error open other activities.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using BleConnectScanBarCode.Appdomain;
using PVSettingSoft7k2.Model;

using Android.Content.PM;


namespace PVSettingSoft7k2
{
    /// <summary>
    /// Registers this as a fullscreen activity locked to reverse landscape, so the layout set in
    /// OnCreate is only ever drawn in that orientation.
    /// </summary>
    [Activity(Label = "MeasureActivity_55K", Theme = "@android:style/Theme.Black.NoTitleBar.Fullscreen", ScreenOrientation = ScreenOrientation.ReverseLandscape)]
    public class MeasureActivity_55K : Activity
    {
        /// <summary>
        /// Public static, so the value is shared across instances and outlives this one; this class
        /// only sets it to true, in OnCreate and OnResume.
        /// </summary>
        public static Boolean measureFlag = false;
        /// <summary>
        /// The Alarm button sets this to true and the Error button sets it to false, just before
        /// each starts the same AlarmErrorActivity; this value is the only difference between the
        /// two paths.
        /// </summary>
        public static Boolean _AlarmErrorFlag = false;
        /// <summary>
        /// Read by CheckStatus on every tick to choose between counting up and resetting the tick
        /// counter; OnResume sets it back to false.
        /// </summary>
        bool _DisConnectFlag = false;
        /// <summary>
        /// State object handed to the timer: CheckStatus changes its counter, and it also holds the
        /// timer itself so that OnDestroy can dispose of it.
        /// </summary>
        TimerExampleState mts = new TimerExampleState();

        Button btn_Back;
        ImageButton imgbtn_Menu;
        Button btn_Alarm;
        Button btn_Error;
        TextView txt_mIDTitle, txt_mSmallTitle;

        /// <summary>
        /// Static handle to the most recently created instance of this screen, assigned in
        /// OnCreate.
        /// </summary>
        public static Context contextMeasure;

        /// <summary>
        /// Static and shared. This class only clears it, adds one empty record and reads element 0
        /// on every tick, so the values on screen are whatever other code has written into that
        /// record.
        /// </summary>
        public static List<MeasureData55K> _MeasureData55K = new List<MeasureData55K>();

        /// <summary>
        /// Created in OnCreate on the UI thread, so delegates posted to it from the thread-pool
        /// timer run on the UI thread, where Android requires view changes to happen.
        /// </summary>
        Handler measureHandler;

        /// <summary>
        /// Value labels m01 through m27 plus m30. They are bound in findViews and written only by
        /// update55kView.
        /// </summary>
        TextView label_m01, label_m02, label_m03, label_m04,
            label_m05, label_m06, label_m07, label_m08,
            label_m09, label_m10, label_m11, label_m12,
            label_m13, label_m14, label_m15, label_m16,
            label_m17, label_m18, label_m19, label_m20,
            label_m21, label_m22, label_m23, label_m24,
            label_m25, label_m26, label_m27,

            label_m30;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.measure_display_v4_55k);
            // Must exist before findViews runs: the timer started there fires at once, and its
            // callback posts through this handler.
            measureHandler = new Handler();
            contextMeasure = this;
            // Seeds the list before findViews starts the timer. The first tick, due at 0 ms, then
            // finds a record, so update55kView writes blank text instead of skipping.
            initMeasure55KDataList();
            findViews();

            measureFlag = true;
        }

        private void findViews()
        {
            txt_mIDTitle = FindViewById<TextView>(Resource.Id.txt_mIDTitle);
            label_m01 = FindViewById<TextView>(Resource.Id.txt_m01_v);
            label_m02 = FindViewById<TextView>(Resource.Id.txt_m02_v);
            label_m03 = FindViewById<TextView>(Resource.Id.txt_m03_v);
            label_m04 = FindViewById<TextView>(Resource.Id.txt_m04_v);
            label_m05 = FindViewById<TextView>(Resource.Id.txt_m05_v);
            label_m06 = FindViewById<TextView>(Resource.Id.txt_m06_v);
            label_m07 = FindViewById<TextView>(Resource.Id.txt_m07_v);
            label_m08 = FindViewById<TextView>(Resource.Id.txt_m08_v);
            label_m09 = FindViewById<TextView>(Resource.Id.txt_m09_v);
            label_m10 = FindViewById<TextView>(Resource.Id.txt_m10_v);
            label_m11 = FindViewById<TextView>(Resource.Id.txt_m11_v);
            label_m12 = FindViewById<TextView>(Resource.Id.txt_m12_v);
            label_m13 = FindViewById<TextView>(Resource.Id.txt_m13_v);
            label_m14 = FindViewById<TextView>(Resource.Id.txt_m14_v);
            label_m15 = FindViewById<TextView>(Resource.Id.txt_m15_v);
            label_m16 = FindViewById<TextView>(Resource.Id.txt_m16_v);
            label_m17 = FindViewById<TextView>(Resource.Id.txt_m17_v);
            label_m18 = FindViewById<TextView>(Resource.Id.txt_m18_v);
            label_m19 = FindViewById<TextView>(Resource.Id.txt_m19_v);
            label_m20 = FindViewById<TextView>(Resource.Id.txt_m20_v);
            label_m21 = FindViewById<TextView>(Resource.Id.txt_m21_v);
            label_m22 = FindViewById<TextView>(Resource.Id.txt_m22_v);
            label_m23 = FindViewById<TextView>(Resource.Id.txt_m23_v);
            label_m24 = FindViewById<TextView>(Resource.Id.txt_m24_v);
            label_m25 = FindViewById<TextView>(Resource.Id.txt_m25_v);
            label_m26 = FindViewById<TextView>(Resource.Id.txt_m26_v);
            label_m27 = FindViewById<TextView>(Resource.Id.txt_m27_v);
            label_m30 = FindViewById<TextView>(Resource.Id.txt_m30_v);
            btn_Back = FindViewById<Button>(Resource.Id.btn_back);
            // Disconnects the shared GATT connection before finishing, so leaving this screen also
            // ends the Bluetooth session.
            btn_Back.Click += delegate (object e, EventArgs i)
            {
                GattCallBackClass.mBluetoothGatt.Disconnect();
                this.Finish();
            };

            imgbtn_Menu = FindViewById<ImageButton>(Resource.Id.imgbtn_Menu);
            imgbtn_Menu.Click += delegate (object e, EventArgs i)
            {
                // Built on MainActivity's context rather than this activity's. ReorderToFront
                // brings an existing MenuActivity instance to the front instead of stacking a new
                // copy.
                Intent intent = new Intent(MainActivity.contextBle, typeof(MenuActivity));
                intent.SetFlags(ActivityFlags.ReorderToFront);
                this.StartActivity(intent);
            };


            btn_Alarm = FindViewById<Button>(Resource.Id.btn_Alarm);
            btn_Error = FindViewById<Button>(Resource.Id.btn_Error);
            // Alarm and Error differ only in the value they leave in _AlarmErrorFlag before
            // starting the same activity.
            btn_Alarm.Click += delegate (object e, System.EventArgs i)
            {
                _AlarmErrorFlag = true;
                Intent intent = new Intent(MainActivity.contextBle, typeof(AlarmErrorActivity));
                intent.SetFlags(ActivityFlags.ReorderToFront);
                this.StartActivity(intent);
            };

            btn_Error.Click += delegate (object e, System.EventArgs i)
            {
                _AlarmErrorFlag = false;
                Intent intent = new Intent(MainActivity.contextBle, typeof(AlarmErrorActivity));
                intent.SetFlags(ActivityFlags.ReorderToFront);
                this.StartActivity(intent);
            };

            TimerCallback tcb = CheckStatus;
            // A due time of 0 makes the first tick run immediately; after that the callback runs
            // every 200 ms, about five times a second, on a thread-pool thread with mts as its
            // state.
            System.Threading.Timer stateTimer = new Timer(tcb, mts, 0, 200);
            // Keeping the timer in a field reachable from the activity stops the garbage collector
            // from reclaiming a running timer. It also gives OnDestroy the handle it needs to stop
            // the timer.
            mts.tmr = stateTimer;

        }

        protected override void OnResume()
        {
            base.OnResume();
            // Marks the screen as active again, so the next tick resets the counter to 0.
            _DisConnectFlag = false;
            measureFlag = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Stops further ticks; without this, the timer would go on posting updates aimed at
            // the views of a destroyed activity.
            mts.tmr.Dispose();
        }

        /// <summary>
        /// Timer callback that runs on a worker thread. It only adjusts the counter here and leaves
        /// all view work to the UI thread through measureHandler.
        /// </summary>
        private void CheckStatus(Object state)
        {
            TimerExampleState ts = (TimerExampleState)state;

            // Counts consecutive ticks while the flag is set. For example, three ticks with the
            // flag set leave the counter at 3, and one tick after it is cleared brings it back to
            // 0.
            if (_DisConnectFlag == true)
            {
                ts.counter++;
            }
            else
            {
                ts.counter = 0;
            }
            measureHandler.Post(delegate
            {
                // The title is rebuilt on every tick from the current slave number, so a change in
                // that number appears within about 200 ms; the fixed suffix means "real-time
                // data".
                txt_mIDTitle.Text = "ID:" + GattCallBackClass.slaveNumber.ToString() + " 即時數據";
                update55kView();
            });
        }


        /// <summary>
        /// Leaves the shared list holding exactly one record with every field set to an empty
        /// string, so the labels show blank text until other code fills in the record.
        /// </summary>
        private void initMeasure55KDataList()
        {
            // Clearing first keeps the list at a single element even when the activity is created
            // again; the update methods only ever read index 0.
            _MeasureData55K.Clear();
            //-------------------- 榜定設備初始參數 -----------------------------------
            _MeasureData55K.Add(new MeasureData55K()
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
                _RetryTime = "",
                _S1_PVAarray_Voltage = "",
                _S2_PVAarray_Voltage = "",
                _S3_PVAarray_Voltage = "",
                _S4_PVAarray_Voltage = "",
                _S1_PVAarray_Current = "",
                _S2_PVAarray_Current = "",
                _S3_PVAarray_Current = "",
                _S4_PVAarray_Current = "",
                _S1_PVAarray_power = "",
                _S2_PVAarray_power = "",
                _S3_PVAarray_power = "",
                _S4_PVAarray_power = "",

                // 55k_new
                R_N_Electrical_phase_Voltage = "", //6036
                S_N_Electrical_phase_Voltage = "",
                T_N_Electrical_phase_Voltage = "",
                R_S_Electrical_Wire_Voltage = "",  //6039
                S_T_Electrical_Wire_Voltage = "",  //6040
                T_R_Electrical_Wire_Voltage = "",  //6041
                R_Output_Current = "",  //6042
                S_Output_Current = "",  //6043
                T_Output_Current = "",  //6044
                Total_Output_Enerage = ""  //96-99

            });
        }
        /// <summary>
        /// Copies fields of record 0 into the labels. It runs on the UI thread because CheckStatus
        /// reaches it through the handler post.
        /// </summary>
        public void update55kView()
        {
            // Guards the read of index 0; when the list is empty, the labels keep whatever text
            // they already had.
            if (_MeasureData55K.Count > 0)
            {
                // Labels m01–m04 take the voltages of strings S1 to S4, m05–m08 take their
                // currents, and m09–m12 take their power.
                label_m01.Text = _MeasureData55K[0]._S1_PVAarray_Voltage;
                label_m02.Text = _MeasureData55K[0]._S2_PVAarray_Voltage;
                label_m03.Text = _MeasureData55K[0]._S3_PVAarray_Voltage;
                label_m04.Text = _MeasureData55K[0]._S4_PVAarray_Voltage;

                label_m05.Text = _MeasureData55K[0]._S1_PVAarray_Current;
                label_m06.Text = _MeasureData55K[0]._S2_PVAarray_Current;
                label_m07.Text = _MeasureData55K[0]._S3_PVAarray_Current;
                label_m08.Text = _MeasureData55K[0]._S4_PVAarray_Current;

                label_m09.Text = _MeasureData55K[0]._S1_PVAarray_power;
                label_m10.Text = _MeasureData55K[0]._S2_PVAarray_power;
                label_m11.Text = _MeasureData55K[0]._S3_PVAarray_power;
                label_m12.Text = _MeasureData55K[0]._S4_PVAarray_power;

                //三相及電壓 : 6036 6037 6038
                label_m13.Text = _MeasureData55K[0].R_N_Electrical_phase_Voltage;    //6036
                label_m14.Text = _MeasureData55K[0].S_N_Electrical_phase_Voltage;    //6037
                label_m15.Text = _MeasureData55K[0].T_N_Electrical_phase_Voltage;    //6038

                //三相線電壓 : 6039 6040 6041
                label_m16.Text = _MeasureData55K[0].R_S_Electrical_Wire_Voltage;     //6039
                label_m17.Text = _MeasureData55K[0].S_T_Electrical_Wire_Voltage;     //6040
                label_m18.Text = _MeasureData55K[0].T_R_Electrical_Wire_Voltage;     //6041

                //市電頻率
                label_m19.Text = _MeasureData55K[0]._ACFrequency;

                //市電各相電流 :  6042 6043 6044
                label_m20.Text = _MeasureData55K[0].R_Output_Current;    //6042
                label_m21.Text = _MeasureData55K[0].S_Output_Current;    //6043
                label_m22.Text = _MeasureData55K[0].T_Output_Current;    //6044


                label_m23.Text = _MeasureData55K[0]._OutputPower;    //6088 即時輸出功率
                // Here the stored total is shown as it is; Page1Fragment may show the output power
                // text in this label instead.
                label_m24.Text = _MeasureData55K[0].Total_Output_Enerage;

                label_m25.Text = _MeasureData55K[0]._TotalOutputPower;   //95-98 本次累計發電量

                //t1內溫 : 6020 6021
                label_m26.Text = _MeasureData55K[0]._InverterInternalTemperature;    //6020
                
                //t4散熱片溫度 : 6022 6023
                label_m27.Text = _MeasureData55K[0]._InverterHeatSinkTemperature;      //6022

                label_m30.Text = _MeasureData55K[0]._RetryTime;
            }
        }
    }


    //----------------------------- Measure display 55k ---------------------------------
    [Activity(Label = "measureActivity", Theme = "@android:style/Theme.Black.NoTitleBar.Fullscreen", ScreenOrientation = ScreenOrientation.ReverseLandscape)]
    public class MeasureActivity_55K_LV2 : Android.Support.V4.App.FragmentActivity
    {
        /// <summary>
        /// These are static flags of this class and are separate from MeasureActivity_55K's flags
        /// of the same name. This one is set true in OnCreate and OnResume and false in OnPause.
        /// </summary>
        public static Boolean measureFlag = false;
        public static Boolean _AlarmErrorFlag = false;

        /// <summary>
        /// Created in OnCreate on the UI thread; CheckStatus posts the title update and the adapter
        /// refresh through it.
        /// </summary>
        private Handler measureHandler;
        /// <summary>
        /// Public static, so it can be reached without an instance; CheckStatus calls
        /// NotifyDataSetChanged on its adapter on every tick.
        /// </summary>
        public static ViewPager _Measure55ViewPager;
        /// <summary>
        /// Record list shared with both page fragments, which read index 0 through this static
        /// field. Writing a non-empty _S4_PVAarray_power into that record is also what ends the
        /// loading dialog.
        /// </summary>
        public static List<MeasureData55K> _MeasureData55k_LV2 = new List<MeasureData55K>();
        private PageAll_FragmentAdapter _PageAllFragmentAdapter;
        //------------------------------ UI ------------------------------------
        public static Context contextMeasure;

        Button btn_Back;
        Button btn_Alarm, btn_Error;
        ImageButton imgbtn_Menu;
        TextView txt_mIDTitle, txt_mSmallTitle;

        /// <summary>
        /// Same role as in the other activity: it carries the counter and keeps the timer reachable
        /// until OnDestroy disposes of it.
        /// </summary>
        TimerExampleState mts = new TimerExampleState();

        /// <summary>
        /// True between OnPause and OnResume; CheckStatus counts the ticks that happen while it is
        /// set.
        /// </summary>
        bool _DisConnectFlag = false;
        /// <summary>
        /// Non-cancelable loading dialog shown when the views are set up and dismissed by
        /// CheckStatus once a reading appears.
        /// </summary>
        public ProgressDialog _M55LV2ProgressDialog;
        int ProgressCount = 0;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.measure_display_LV2_55k);
            measureHandler = new Handler();
            contextMeasure = this;
            // The handler and the seeded list must both exist before findViews starts the timer
            // and shows the dialog.
            initMeasure55KDataList();
            findViews();
            measureFlag = true;
        }

        protected override void OnPause()
        {
            base.OnPause();
            // The timer keeps running while the screen is paused; this flag makes each tick
            // increase the counter instead of resetting it.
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
            // Disposes of the timer stored in findViews, so no further ticks post to the handler
            // or refresh the pager.
            mts.tmr.Dispose();
        }

        /// <summary>
        /// Makes the hardware Back key act like btn_Back. Because base is not called, the default
        /// back handling never runs.
        /// </summary>
        public override void OnBackPressed()  //Disconnect from bluetooth
        {
            GattCallBackClass.mBluetoothGatt.Disconnect();
            this.Finish();
        }

        private void findViews()
        {

            _Measure55ViewPager = FindViewById<ViewPager>(Resource.Id._Measure55ViewPager);
            // The adapter creates both page fragments up front; this activity only listens for
            // page changes to keep the small title in step.
            _PageAllFragmentAdapter = new PageAll_FragmentAdapter(SupportFragmentManager);
            _Measure55ViewPager.Adapter = _PageAllFragmentAdapter;
            _Measure55ViewPager.PageSelected += new EventHandler<ViewPager.PageSelectedEventArgs>(_MeasureViewPager_PageSelected);


            imgbtn_Menu = FindViewById<ImageButton>(Resource.Id.imgbtn_Menu);
            imgbtn_Menu.Click += delegate (object e, EventArgs i)
            {
                Intent intent = new Intent(MainActivity.contextBle, typeof(MenuActivity));
                intent.SetFlags(ActivityFlags.ReorderToFront);
                this.StartActivity(intent);
            };


            btn_Back = FindViewById<Button>(Resource.Id.btn_back);
            btn_Back.Click += delegate (object e, EventArgs i)
            {
                GattCallBackClass.mBluetoothGatt.Disconnect();
                this.Finish();
            };



            btn_Alarm = FindViewById<Button>(Resource.Id.btn_Alarm);
            btn_Error = FindViewById<Button>(Resource.Id.btn_Error);

            btn_Alarm.Click += delegate (object e, System.EventArgs i)
            {
                _AlarmErrorFlag = true;
                Intent intent = new Intent(MainActivity.contextBle, typeof(AlarmErrorActivity));
                intent.SetFlags(ActivityFlags.ReorderToFront);
                this.StartActivity(intent);
                SolarSettingTools_2.Function.SendAndReadThread.olf.tmpData();
            };

            btn_Error.Click += delegate (object e, System.EventArgs i)
            {
                _AlarmErrorFlag = false;
                Intent intent = new Intent(MainActivity.contextBle, typeof(AlarmErrorActivity));
                intent.SetFlags(ActivityFlags.ReorderToFront);
                this.StartActivity(intent);
            };


            txt_mIDTitle = FindViewById<TextView>(Resource.Id.txt_mIDTitle);
            txt_mSmallTitle = FindViewById<TextView>(Resource.Id.txt_mSmallTitle);
            // Starts at (1/2) because the pager opens on its first page.
            txt_mSmallTitle.Text = GetString(Resource.String.measure) + "(1/2)";

            TimerCallback tcb = CheckStatus;
            System.Threading.Timer stateTimer = new Timer(tcb, mts, 0, 200);
            mts.tmr = stateTimer;
            _M55LV2ProgressDialog = new ProgressDialog(this);
            _M55LV2ProgressDialog.SetMessage(GetString(Resource.String.process_msg));
            // Being non-cancelable, the dialog cannot be closed with Back; it stays up until
            // CheckStatus sees the S4 power field filled in.
            _M55LV2ProgressDialog.SetCancelable(false);
            _M55LV2ProgressDialog.Show();
        }

        /// <summary>
        /// Position is zero-based, so page index 1 gives the text (2/2). The denominator is fixed
        /// at 2, matching the two fragments the adapter builds.
        /// </summary>
        private void _MeasureViewPager_PageSelected(Object sender, ViewPager.PageSelectedEventArgs e)
        {
            int c_page_position = e.Position + 1;
            txt_mSmallTitle.Text = GetString(Resource.String.measure) + "(" + c_page_position.ToString() + "/2)";
        }

        private void CheckStatus(Object state)
        {
            TimerExampleState ts = (TimerExampleState)state;

            if (_DisConnectFlag == true)
            {
                // Counts consecutive paused ticks and returns to 0 on the first tick after
                // resuming, as in the other activity.
                ts.counter++;
            }
            else
            {
                ts.counter = 0;
            }

            // The seeded record leaves _S4_PVAarray_power empty, so this test stays false until
            // other code writes that field. The IsShowing check keeps later ticks from dismissing
            // the dialog again.
            if (_MeasureData55k_LV2.Count > 0 && _MeasureData55k_LV2[0]._S4_PVAarray_power != "")
            {
                if (_M55LV2ProgressDialog.IsShowing == true)
                {
                    _M55LV2ProgressDialog.Dismiss();
                }
            }
            measureHandler.Post(delegate
            {
                txt_mIDTitle.Text = "ID:" + GattCallBackClass.slaveNumber.ToString() + GetString(Resource.String.realtime_data);
                // NotifyDataSetChanged makes the ViewPager call GetItemPosition for each page it
                // holds; the adapter uses those calls to refresh the labels on each page.
                _Measure55ViewPager.Adapter.NotifyDataSetChanged();
            });
        }

        /// <summary>
        /// Same seeding as in MeasureActivity_55K, but into this class's own list, so the two
        /// screens never share a record.
        /// </summary>
        private void initMeasure55KDataList()
        {
            _MeasureData55k_LV2.Clear();
            //-------------------- 榜定設備初始參數 -----------------------------------
            _MeasureData55k_LV2.Add(new MeasureData55K()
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
                _RetryTime = "",
                _S1_PVAarray_Voltage = "",
                _S2_PVAarray_Voltage = "",
                _S3_PVAarray_Voltage = "",
                _S4_PVAarray_Voltage = "",
                _S1_PVAarray_Current = "",
                _S2_PVAarray_Current = "",
                _S3_PVAarray_Current = "",
                _S4_PVAarray_Current = "",
                _S1_PVAarray_power = "",
                _S2_PVAarray_power = "",
                _S3_PVAarray_power = "",
                _S4_PVAarray_power = "",

                // 55k_new
                R_N_Electrical_phase_Voltage = "", //6036
                S_N_Electrical_phase_Voltage = "",
                T_N_Electrical_phase_Voltage = "",
                R_S_Electrical_Wire_Voltage = "",  //6039
                S_T_Electrical_Wire_Voltage = "",  //6040
                T_R_Electrical_Wire_Voltage = "",  //6041
                R_Output_Current = "",  //6042
                S_Output_Current = "",  //6043
                T_Output_Current = "",  //6044
                Total_Output_Enerage = ""  //96-99
            });
        }
    }


    /// <summary>
    /// Pager adapter with two fixed fragments. It turns the ViewPager's GetItemPosition query into
    /// a hook for refreshing the page views.
    /// </summary>
    public class PageAll_FragmentAdapter : Android.Support.V4.App.FragmentPagerAdapter
    {
        /// <summary>
        /// Both fragments are built once, in the constructor. GetItem maps index 0 to Page1Fragment
        /// and index 1 to Page2Fragment, and FragmentPagerAdapter only asks for an item when its
        /// FragmentManager has no fragment for that position yet.
        /// </summary>
        private List<Android.Support.V4.App.Fragment> fragmentList = new List<Android.Support.V4.App.Fragment>();
        public PageAll_FragmentAdapter(Android.Support.V4.App.FragmentManager fm)
            : base(fm)
        {
            fragmentList.Add(new Page1Fragment());
            fragmentList.Add(new Page2Fragment());
        }

        /// <summary>
        /// Always 2, which matches the fixed "/2" in the activity's page title.
        /// </summary>
        public override int Count => fragmentList.Count;

        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            return fragmentList[position];
        }

        /// <summary>
        /// Called by ViewPager for each fragment it holds after NotifyDataSetChanged. Each page
        /// refreshes its labels as a side effect, and returning the base result, position
        /// unchanged, keeps the pages from being torn down and rebuilt on every 200 ms tick.
        /// </summary>
        public override int GetItemPosition(Java.Lang.Object objectValue)
        {
            if (objectValue is Page1Fragment)
            {
                ((Page1Fragment)objectValue).update55kView_Page_1();
            }
            if (objectValue is Page2Fragment)
            {
                ((Page2Fragment)objectValue).update55kView_Page_2();
            }

            return base.GetItemPosition(objectValue);
        }
    }

    /// <summary>
    /// First page, holding labels m01–m27 with the same field mapping as MeasureActivity_55K but
    /// reading MeasureActivity_55K_LV2's static list.
    /// </summary>
    public class Page1Fragment : Android.Support.V4.App.Fragment
    {
        TextView label_m01, label_m02, label_m03, label_m04,
            label_m05, label_m06, label_m07, label_m08,
            label_m09, label_m10, label_m11, label_m12,
            label_m13, label_m14, label_m15, label_m16,
            label_m17, label_m18, label_m19, label_m20,
            label_m21, label_m22, label_m23, label_m24,
            label_m25, label_m26, label_m27;

        public int fmID;


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Passing false for attachToRoot leaves adding the returned view to the container up
            // to the ViewPager.
            View view = inflater.Inflate(Resource.Layout.measure_display_LV2_p1_55k, container, false);
            label_m01 = view.FindViewById<TextView>(Resource.Id.txt_m01_v);
            label_m02 = view.FindViewById<TextView>(Resource.Id.txt_m02_v);
            label_m03 = view.FindViewById<TextView>(Resource.Id.txt_m03_v);
            label_m04 = view.FindViewById<TextView>(Resource.Id.txt_m04_v);
            label_m05 = view.FindViewById<TextView>(Resource.Id.txt_m05_v);
            label_m06 = view.FindViewById<TextView>(Resource.Id.txt_m06_v);
            label_m07 = view.FindViewById<TextView>(Resource.Id.txt_m07_v);
            label_m08 = view.FindViewById<TextView>(Resource.Id.txt_m08_v);
            label_m09 = view.FindViewById<TextView>(Resource.Id.txt_m09_v);
            label_m10 = view.FindViewById<TextView>(Resource.Id.txt_m10_v);
            label_m11 = view.FindViewById<TextView>(Resource.Id.txt_m11_v);
            label_m12 = view.FindViewById<TextView>(Resource.Id.txt_m12_v);
            label_m13 = view.FindViewById<TextView>(Resource.Id.txt_m13_v);
            label_m14 = view.FindViewById<TextView>(Resource.Id.txt_m14_v);
            label_m15 = view.FindViewById<TextView>(Resource.Id.txt_m15_v);
            label_m16 = view.FindViewById<TextView>(Resource.Id.txt_m16_v);
            label_m17 = view.FindViewById<TextView>(Resource.Id.txt_m17_v);
            label_m18 = view.FindViewById<TextView>(Resource.Id.txt_m18_v);
            label_m19 = view.FindViewById<TextView>(Resource.Id.txt_m19_v);
            label_m20 = view.FindViewById<TextView>(Resource.Id.txt_m20_v);
            label_m21 = view.FindViewById<TextView>(Resource.Id.txt_m21_v);
            label_m22 = view.FindViewById<TextView>(Resource.Id.txt_m22_v);
            label_m23 = view.FindViewById<TextView>(Resource.Id.txt_m23_v);
            label_m24 = view.FindViewById<TextView>(Resource.Id.txt_m24_v);
            label_m25 = view.FindViewById<TextView>(Resource.Id.txt_m25_v);
            label_m26 = view.FindViewById<TextView>(Resource.Id.txt_m26_v);
            label_m27 = view.FindViewById<TextView>(Resource.Id.txt_m27_v);
            return view;
        }

        /// <summary>
        /// Runs on the UI thread from GetItemPosition. It reads record 0 of the static list and
        /// does nothing when the list is empty.
        /// </summary>
        public void update55kView_Page_1()
        {
            if (MeasureActivity_55K_LV2._MeasureData55k_LV2.Count > 0)
            {
                label_m01.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S1_PVAarray_Voltage;
                label_m02.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S2_PVAarray_Voltage;
                label_m03.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S3_PVAarray_Voltage;
                label_m04.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S4_PVAarray_Voltage;

                label_m05.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S1_PVAarray_Current;
                label_m06.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S2_PVAarray_Current;
                label_m07.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S3_PVAarray_Current;
                label_m08.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S4_PVAarray_Current;

                label_m09.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S1_PVAarray_power;
                label_m10.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S2_PVAarray_power;
                label_m11.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S3_PVAarray_power;
                label_m12.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._S4_PVAarray_power;

                // 55k_new
                //三相及電壓 : 6036 6037 6038
                label_m13.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0].R_N_Electrical_phase_Voltage;    //6036
                label_m14.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0].S_N_Electrical_phase_Voltage;    //6037
                label_m15.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0].T_N_Electrical_phase_Voltage;    //6038

                //三相線電壓 : 6039 6040 6041
                label_m16.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0].R_S_Electrical_Wire_Voltage;     //6039
                label_m17.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0].S_T_Electrical_Wire_Voltage;     //6040
                label_m18.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0].T_R_Electrical_Wire_Voltage;     //6041

                //市電頻率
                label_m19.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._ACFrequency;

                //市電各相電流 :  6042 6043 6044
                label_m20.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0].R_Output_Current;    //6042
                label_m21.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0].S_Output_Current;    //6043
                label_m22.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0].T_Output_Current;    //6044

                label_m23.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._OutputPower;    //6088 即時輸出功率
                // Compares the Tmp_ values rather than the display strings. For example,
                // Tmp_Total_Output_Enerage 10 against Tmp_OutputPower 12 makes the test true, so
                // m24 shows the _OutputPower text; with 12 against 12 the test is false and m24
                // shows Total_Output_Enerage.
                if (MeasureActivity_55K_LV2._MeasureData55k_LV2[0].Tmp_Total_Output_Enerage < MeasureActivity_55K_LV2._MeasureData55k_LV2[0].Tmp_OutputPower)
                {
                    label_m24.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._OutputPower;
                }
                else
                {
                    label_m24.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0].Total_Output_Enerage;
                }
                label_m25.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._TotalOutputPower;   //95-98 本次累計發電量

                //t1內溫 : 6020 6021
                label_m26.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._InverterInternalTemperature;    //6020
                
                //t4散熱片溫度 : 6022 6023
                label_m27.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._InverterHeatSinkTemperature;      //6022
            }
        }
    }

    /// <summary>
    /// Second page, holding only the m30 label for _RetryTime.
    /// </summary>
    public class Page2Fragment : Android.Support.V4.App.Fragment
    {
        TextView label_m30;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.measure_display_LV2_p2_55k, container, false);
            // Keeps the label reference so that update55kView_Page_2 can write to it on later
            // refreshes.
            label_m30 = view.FindViewById<TextView>(Resource.Id.txt_m30_v);

            return view;
        }

        /// <summary>
        /// Uses the same index 0 guard as page 1; with an empty list the label is left as it was.
        /// </summary>
        public void update55kView_Page_2()
        {
            if (MeasureActivity_55K_LV2._MeasureData55k_LV2.Count > 0)
            {
                label_m30.Text = MeasureActivity_55K_LV2._MeasureData55k_LV2[0]._RetryTime;
            }
        }
    }
}
