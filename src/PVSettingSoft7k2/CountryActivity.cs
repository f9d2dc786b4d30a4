/*
 * Provides the screen for reading and writing a connected machine's grid-protection settings:
 * region ID, voltage class, over- and under-voltage and frequency limits, their trip times and the
 * retry time. The Read button sets a request on SendAndReadThread and raises _CountryReadFlag.
 * Seven seconds later, if the flag has been cleared in the meantime, it positions both spinners
 * and fills the edit fields from _CountryData[0]. Choosing a system voltage and a country entry
 * picks a Country value, and countrySettingFuc copies that preset's strings into the fields and
 * its country code into _CountryData[0]. The Write button runs every countryXX method to turn the
 * selection or the typed Customer values into high-byte/low-byte pairs in _CountryData[0], then
 * raises _CountryWriteFlag and judges the result ten seconds later. A 500 ms timer blinks the Read
 * button until the first successful read, and OnPause disposes the timer, drops queued callbacks
 * and finishes the activity.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using BleConnectScanBarCode.Appdomain;
using PVSettingSoft7k2.Function;
using PVSettingSoft7k2.Model;
using SolarSettingTools_2.Function;

namespace PVSettingSoft7k2
{
    /// <summary>
    /// Runs fullscreen in user-portrait orientation; because OnPause calls Finish, leaving the
    /// screen always ends this activity, and nothing here is restored from savedInstanceState.
    /// </summary>
    [Activity(Label = "CountryActivity", Theme = "@android:style/Theme.Black.NoTitleBar.Fullscreen", ScreenOrientation = ScreenOrientation.UserPortrait)]
    public class CountryActivity : Activity
    {
        /// <summary>
        /// Raised by Btn_CountryRead_Click when a read is requested; the check seven seconds later
        /// treats a cleared flag as a finished read and a still-raised flag as a failure. It is
        /// static, so its value outlives one activity instance, and OnPause resets it.
        /// </summary>
        public static bool _CountryReadFlag = false;
        /// <summary>
        /// Raised only when every write check passes; the check ten seconds later reports success
        /// if it is still raised and the error path if it has been cleared meanwhile. Static like
        /// the read flag and reset by OnPause.
        /// </summary>
        public static bool _CountryWriteFlag = false;
        /// <summary>
        /// Created on the UI thread in OnCreate; timer callbacks post view changes through it, and
        /// the read and write outcome checks are queued on it with a delay, which is why OnPause
        /// clears its queue.
        /// </summary>
        private Handler _CountryHandler;
        /// <summary>
        /// Static reference to the running activity, assigned in OnCreate before anything else
        /// reads it and set to null in OnPause.
        /// </summary>
        public static Context contextCountry;

        //IO configuration
        //-------------------------
        private Button btn_Back;
        //-------------------------

        //Common Data setting
        //-------------------------
        private TextView txt_CountrySetting;

        private TextView txt_CountryOVTT;

        private TextView txt_CountryUVTT;

        private TextView txt_CountryOFTT;

        private TextView txt_CountryUFTT;

        private TextView txt_CountryReteyTime;

        private TextView txt_CountrySetting_ForSpecific;

        private Spinner sp_CountrySetting;

        private Spinner sp_CountrySetting_For_Specific;

        private EditText edt_CountryID;

        private EditText edt_CountryOPV;

        private EditText edt_CountryUPV;

        private EditText edt_CountryOverFreq;

        private EditText edt_CountryUnderFreq;

        private EditText edt_CountryOverVoltTripTime;

        private EditText edt_CountryUnderVoltTripTime;

        private EditText edt_CountryOverFreqTripTime;

        private EditText edt_CountryUnderFreqTripTime;

        private EditText edt_CountryRetryTime;

        private TextView txt_CountryOLV;

        private TextView txt_CountryULV;

        /// <summary>
        /// The two line-voltage fields are never typed into: edtObjEnable always disables them and
        /// only the conversion code writes their text.
        /// </summary>
        private EditText edt_CountryOLV;

        private EditText edt_CountryULV;

        private Button btn_CountryRead;

        private Button btn_CountryWrtir;

        /// <summary>
        /// One dialog shared by read and write; both make it non-cancelable and rely on the delayed
        /// check to dismiss it, except a write that fails validation, which dismisses it at once.
        /// </summary>
        private ProgressDialog _CountryProgressDialog;
        //-------------------------

        public enum Country
        {
            /// <summary>
            /// Each member's number is also the row index into countryEdtValue and the key of every
            /// countryXX switch, so renumbering or reordering members changes which preset strings
            /// and bytes are used.
            /// </summary>
            Taiwan01 = 0,
            OffshoreIslands01 = 1,
            CNS01 = 2,
            CNS02 = 3,
            /// <summary>
            /// Customer has no preset: its countryEdtValue row is blank and the countryXX methods
            /// parse the user's text instead of using fixed bytes.
            /// </summary>
            Customer = 4,
            CNS_277CV = 5,
            Taiwan_277V_01 = 6,
            OffshoreIslands_277V_01 = 7,
            CNS_277_01CV = 8,
            CNS_277_02 = 9,
            CNS03 = 10,
            CNS_277_03 = 11,
            CNS_230_03 = 12,
            CNS_288_03 = 13
        }

        /// <summary>
        /// The choice every countryXX method branches on during a write; set by
        /// _settingCountryValue, and switched to Customer by a limited-permission write whose
        /// threshold fields differ from the last read.
        /// </summary>
        public static Country _CountrySelect = Country.Taiwan01;

        /// <summary>
        /// After initCountryData this holds exactly one entry, and every access in this class goes
        /// through index 0, so the list must be filled before a spinner event or button press
        /// reaches countrySettingFuc or the write path.
        /// </summary>
        public static List<CountrySettingData> _CountryData = new List<CountrySettingData>();

        /// <summary>
        /// Holds the blink timer so that CheckStatus and OnPause can dispose it; tmr is null once
        /// the first read has stopped it.
        /// </summary>
        TimerExampleState mts = new TimerExampleState();

        public static int current_Prevent_Change_Value = 0;
        /// <summary>
        /// Voltage-class code, the same value written to _CountryWriteC09F: rows 0 to 4 of the _55k
        /// spinner give 0, 1, 5, 2 and 3, the _7k200 rows give 0 and 3, and any other row gives 4.
        /// The voltage ranges and most conversions group classes 0, 5 and 3 on one side and 1, 2
        /// and 4 on the other.
        /// </summary>
        public int _C09F = 0;
        /// <summary>
        /// Rows behind the country spinner; the code clears and refills this list in place from one
        /// of the str arrays and then calls NotifyDataSetChanged on the adapter built over it.
        /// </summary>
        List<CountrySpinnerAdapter> data = new List<CountrySpinnerAdapter>();
        MyCountrySpinnerAdapter adpater;
        /// <summary>
        /// Resources of the current activity, used for every label and message string; assigned in
        /// OnCreate before the str arrays are built.
        /// </summary>
        static Android.Content.Res.Resources _Countryres;
        /// <summary>
        /// Country labels per voltage class, built in OnCreate. The 220 and 277 lists have five
        /// rows whose positions match the branches in _settingCountryValue and the read callback,
        /// while the 230 and 288 lists hold only one preset followed by Customer.
        /// </summary>
        String[] str220;
        String[] str277;
        String[] str230;
        String[] str288;

        /// <summary>
        /// Row layout, as setEditText reads it: [0] over voltage, [1] under voltage, [2] over
        /// frequency, [3] under frequency, [4] to [7] the over-voltage, under-voltage,
        /// over-frequency and under-frequency trip times, [8] retry time. The row for a Country is
        /// countryEdtValue[(int)country], so the row order must follow the enum numbers.
        /// </summary>
        List<string[]> countryEdtValue = new List<string[]>   //持續放置資料，讀取時切換並且顯示在widget 假如需要顯示電壓數值，需要轉換
        {
            new string[] { "264", "170", "63.0", "57.0", "0.1", "0.1", "0.1", "0.1", "300" },
            new string[] { "242", "176", "61.0", "57.0", "0.1", "1.0", "0.1", "0.1", "300" },
            new string[] { "242", "187", "63.0", "57.0", "1.0", "1.0", "0.1", "0.1", "300" },
            new string[] { "242", "194", "61.0", "58.0", "1.0", "1.0", "0.1", "0.1", "300" },
            new string[] { "", "", "", "", "", "", "", "", "" },
            new string[] { "305", "235", "61.0", "59.0", "1.0", "1.0", "0.1", "0.1", "300" },
            new string[] { "305", "214", "63.0", "57.0", "0.1", "0.1", "0.1", "0.1", "300" },
            new string[] { "305", "222", "61.0", "57.0", "0.1", "1.0", "0.1", "0.1", "300" },
            new string[] { "305", "235", "63.0", "57.0", "1.0", "1.0", "0.1", "0.1", "300" },
            new string[] { "305", "244", "61.0", "58.0", "1.0", "1.0", "0.1", "0.1", "300" },
            new string[] { "242", "193", "61.0", "58.0", "1.0", "1.0", "0.1", "0.1", "300" },
            new string[] { "305", "243", "61.0", "58.0", "1.0", "1.0", "0.1", "0.1", "300" },
            new string[] { "253", "202", "61.0", "58.0", "1.0", "1.0", "0.1", "0.1", "300" },
            new string[] { "317", "253", "61.0", "58.0", "1.0", "1.0", "0.1", "0.1", "300" }
        };

        /// <summary>
        /// Region ID as last read from the device; after a failed write the Bluetooth link is
        /// disconnected only when the ID field no longer equals this value.
        /// </summary>
        String nowID = "";
        /// <summary>
        /// False until the first successful read. While it is false Write is refused,
        /// countrySettingFuc blanks the fields after loading a preset, and the timer keeps blinking
        /// the Read button.
        /// </summary>
        Boolean firstRead = false;
        /// <summary>
        /// Flipped on every timer tick to alternate the Read button's background.
        /// </summary>
        private bool btnFlag;

        /// <summary>
        /// Snapshot of the OPV, UPV, over-frequency and under-frequency text (indexes 0 to 3) taken
        /// after each successful read; limited-permission writes compare the fields against it.
        /// </summary>
        string[] tmpCustomValue = new string[] { "", "", "", "" };

        /// <summary>
        /// Five Vpset candidates per voltage class; entries at the same index are counterparts, so
        /// the write path carries a value read from the device over to the same index in the table
        /// of the selected class.
        /// </summary>
        int[] vpsetValue220 = new int[] { 231, 233, 235, 238, 240 };
        int[] vpsetValue277 = new int[] { 291, 294, 296, 299, 302 };
        int[] vpsetValue230 = new int[] { 242, 244, 246, 248, 251 };
        int[] vpsetValue288 = new int[] { 302, 305, 308, 311, 314 };

        /// <summary>
        /// Shared helper used for the voltage conversions and table lookups below, and passed as
        /// the entry point of the thread started in OnCreate.
        /// </summary>
        FunctionClass fc = new FunctionClass();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_country);
            // contextCountry and _Countryres must be set before the label arrays are built from
            // resources and before findViews, which consumes those arrays.
            contextCountry = this;
            _CountryHandler = new Handler();
            _Countryres = contextCountry.Resources;

            // Labels are a resource string plus a fixed suffix; their order must match the
            // positions tested in _settingCountryValue and in the read callback, with Customer
            // always last.
            str220 = new String[] { _Countryres.GetString(Resource.String.country_Taiwan) + " 01", _Countryres.GetString(Resource.String.country_PowerIsland) + " 01", "CNS 02", "CNS 03", _Countryres.GetString(Resource.String.country_Customer) };
            str277 = new String[] { _Countryres.GetString(Resource.String.country_Taiwan) + "(277V) 01", _Countryres.GetString(Resource.String.country_PowerIsland) + "(277V) 01", "CNS(277V) 02", "CNS(277V) 03", _Countryres.GetString(Resource.String.country_Customer) };
            str230 = new String[] { "CNS(230V) 03", _Countryres.GetString(Resource.String.country_Customer) };
            str288 = new String[] { "CNS(288V) 03", _Countryres.GetString(Resource.String.country_Customer) };

            
            // Starts the blink timer, binds views, fills and wires both spinners and the buttons,
            // and ends by creating _CountryData[0].
            findViews();

            // Runs fc.ReadVoltTalbe on its own thread with this activity as the parameter, so
            // OnCreate returns without waiting for it to finish.
            Thread setupThread = new Thread(new ParameterizedThreadStart(fc.ReadVoltTalbe));
            setupThread.Start(this);

        }

        protected override void OnPause()
        {
            base.OnPause();
            // The flags are static, so they are reset here to keep a later visit from starting
            // with a read or write marked as pending.
            _CountryReadFlag = false;
            _CountryWriteFlag = false;
            contextCountry = null;
            // Null-conditional because CheckStatus sets tmr to null after it stops the timer on
            // the first read.
            mts.tmr?.Dispose();
            // Passing null removes every queued callback and message, including the delayed read
            // and write checks that would otherwise touch the views of a finished activity.
            _CountryHandler.RemoveCallbacksAndMessages(null);

            // Finishing on every pause means the screen never resumes; the Back button also
            // reaches this point by calling OnPause directly.
            Finish();

        }

        private void findViews()
        {

            //計時器 
            TimerCallback tms = new TimerCallback(CheckStatus);

            // A due time of 0 fires CheckStatus immediately and then every 500 ms on a thread-pool
            // thread, with mts as the state; keeping the timer in mts lets CheckStatus and OnPause
            // dispose it.
            System.Threading.Timer ts = new System.Threading.Timer(tms, mts, 0, 500);
            mts.tmr = ts;


            /*------------------------Control----------------------------*/
            btn_Back = FindViewById<Button>(Resource.Id.btn_Back);
            // Back calls OnPause, which clears the flags, stops the timer and finishes the
            // activity.
            btn_Back.Click += delegate { OnPause(); };


            txt_CountrySetting = FindViewById<TextView>(Resource.Id.txt_CountrySetting);
            txt_CountryOVTT = FindViewById<TextView>(Resource.Id.txt_CountryOVTT);
            txt_CountryUVTT = FindViewById<TextView>(Resource.Id.txt_CountryUVTT);
            txt_CountryOFTT = FindViewById<TextView>(Resource.Id.txt_CountryOFTT);
            txt_CountryUFTT = FindViewById<TextView>(Resource.Id.txt_CountryUFTT);
            txt_CountryReteyTime = FindViewById<TextView>(Resource.Id.txt_CountryReteyTime);

            // Region ID field; the write path accepts only whole numbers from 1 to 252.
            edt_CountryID = FindViewById<EditText>(Resource.Id.edt_CountryID);    //區號
            edt_CountryOPV = FindViewById<EditText>(Resource.Id.edt_CountryOPV);
            edt_CountryUPV = FindViewById<EditText>(Resource.Id.edt_CountryUPV);
            edt_CountryOverFreq = FindViewById<EditText>(Resource.Id.edt_CountryOverFreq);
            edt_CountryUnderFreq = FindViewById<EditText>(Resource.Id.edt_CountryUnderFreq);
            edt_CountryOverVoltTripTime = FindViewById<EditText>(Resource.Id.edt_CountryOverVoltTripTime);
            edt_CountryUnderVoltTripTime = FindViewById<EditText>(Resource.Id.edt_CountryUnderVoltTripTime);
            edt_CountryOverFreqTripTime = FindViewById<EditText>(Resource.Id.edt_CountryOverFreqTripTime);
            edt_CountryUnderFreqTripTime = FindViewById<EditText>(Resource.Id.edt_CountryUnderFreqTripTime);
            edt_CountryRetryTime = FindViewById<EditText>(Resource.Id.edt_CountryRetryTime);

            btn_CountryRead = FindViewById<Button>(Resource.Id.btn_CountryRead);
            btn_CountryWrtir = FindViewById<Button>(Resource.Id.btn_CountryWrtir);

            sp_CountrySetting_For_Specific = FindViewById<Spinner>(Resource.Id.sp_CountrySetting_For_Specific);

            txt_CountrySetting_ForSpecific = FindViewById<TextView>(Resource.Id.txt_CountrySetting_ForSpecific);

            txt_CountryOLV = FindViewById<TextView>(Resource.Id.txt_CountryOLV);

            txt_CountryULV = FindViewById<TextView>(Resource.Id.txt_CountryULV);

            edt_CountryOLV = FindViewById<EditText>(Resource.Id.edt_CountryOLV);

            edt_CountryULV = FindViewById<EditText>(Resource.Id.edt_CountryULV);

            /*------------------------Control----------------------------*/

            /*-------------Function-----------------*/


            edt_CountryOPV.AfterTextChanged += Edt_CountryOPV_AfterTextChanged;

            // Both voltage fields recompute their line-voltage counterpart whenever their text
            // changes, but only while Customer is selected.
            edt_CountryUPV.AfterTextChanged += Edt_CountryUPV_AfterTextChanged;

            // The first country list depends on the machine type: the 220V labels for _7k200, the
            // 277V labels for _55k; any other type leaves data empty.
            if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
            {
                data.Clear();
                foreach (string s in str220)
                {
                    data.Add(new CountrySpinnerAdapter(s));
                }
            }
            else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
            {
                data.Clear();
                foreach (string s in str277)
                {
                    data.Add(new CountrySpinnerAdapter(s));
                }
            }

            // The same data list is passed here and later rebuilt in place, so only
            // NotifyDataSetChanged is needed after each rebuild.
            adpater = new MyCountrySpinnerAdapter(this, data);

            sp_CountrySetting = FindViewById<Spinner>(Resource.Id.sp_CountrySetting);

            sp_CountrySetting.Adapter = adpater;
            // A country-row change runs _settingCountryValue, which decides the Country and loads
            // its preset into the fields.
            sp_CountrySetting.ItemSelected += Sp_CountrySetting_ItemSelected;

            List<spinnerAdapter> list = new List<spinnerAdapter>();
            // On _7k200 the specific spinner offers only 220V and 230V, and the line-voltage label
            // and fields plus the specific-spinner label are hidden.
            if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
            {
                //7k相關功能關閉
                txt_CountrySetting_ForSpecific.Visibility = ViewStates.Gone;
                txt_CountryOLV.Visibility = ViewStates.Gone;
                txt_CountryULV.Visibility = ViewStates.Gone;
                edt_CountryOLV.Visibility = ViewStates.Gone;
                edt_CountryULV.Visibility = ViewStates.Gone;

                list.Add(new spinnerAdapter("220V"));
                list.Add(new spinnerAdapter("230V"));
                MySpinnerAdapter tmpAdpater = new MySpinnerAdapter(this, list);
                sp_CountrySetting_For_Specific.Adapter = tmpAdpater;
                sp_CountrySetting_For_Specific.ItemSelected += sp_CountrySetting_For_Specific_ItemSelected;

                

                // SelectedItemId is compared with row numbers here and throughout this class,
                // which holds as long as the spinner adapter reports each row's position as its
                // id.
                if (sp_CountrySetting_For_Specific.SelectedItemId == 0)
                {
                    _C09F = 0;
                }
                
                else if (sp_CountrySetting_For_Specific.SelectedItemId == 1)
                {
                    _C09F = 3;
                }


                
            }
            else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
            {
                // Five system voltages for _55k; _settingCountryValue groups 380V with 220V and
                // 480V with 277V when choosing presets, while _C09F keeps a separate code for
                // each.
                list.Add(new spinnerAdapter("220V"));
                list.Add(new spinnerAdapter("277V"));
                list.Add(new spinnerAdapter("380V"));
                list.Add(new spinnerAdapter("480V"));
                list.Add(new spinnerAdapter("230/400V"));


                MySpinnerAdapter tmpAdpater = new MySpinnerAdapter(this, list);
                sp_CountrySetting_For_Specific.Adapter = tmpAdpater;
                sp_CountrySetting_For_Specific.ItemSelected += sp_CountrySetting_For_Specific_ItemSelected;

                if (sp_CountrySetting_For_Specific.SelectedItemId == 0)
                {
                    _C09F = 0;
                }   //220vAC系統    
                else if (sp_CountrySetting_For_Specific.SelectedItemId == 1)
                {
                    _C09F = 1;
                }   //277vAC系統        
                else if (sp_CountrySetting_For_Specific.SelectedItemId == 2)
                {
                    _C09F = 5;
                }   //380vAC系統
                else if (sp_CountrySetting_For_Specific.SelectedItemId == 3)
                {
                    _C09F = 2;
                }   //480vAC系統
                else if (sp_CountrySetting_For_Specific.SelectedItemId == 4)
                {
                    _C09F = 3;
                }   //230/400vAC系統
                else
                {
                    _C09F = 4;
                }   //288vAC系統

                // The line-voltage views are shown on _55k; edtObjEnable still keeps the two
                // fields read-only.
                txt_CountryOLV.Visibility = ViewStates.Visible;
                txt_CountryULV.Visibility = ViewStates.Visible;
                edt_CountryOLV.Visibility = ViewStates.Visible;
                edt_CountryULV.Visibility = ViewStates.Visible;


            }


            // The Read and Write handlers rely on _CountryProgressDialog, which is created just
            // below but before any click can arrive.
            btn_CountryRead.Click += Btn_CountryRead_Click;
            btn_CountryWrtir.Click += Btn_CountryWrtir_Click;


            // Created once and reused for both reading and writing.
            _CountryProgressDialog = new ProgressDialog(this);


            // 111.03.29 進階模式用
            if (AppUtility.Permissions < 999)
            {
                // Below permission level 999 the country spinner, the specific spinner, their
                // labels and all trip-time and retry widgets are hidden, leaving the ID, voltage
                // and frequency fields for the user.
                txt_CountrySetting.Visibility = ViewStates.Gone;
                txt_CountryOVTT.Visibility = ViewStates.Gone;
                txt_CountryUVTT.Visibility = ViewStates.Gone;
                txt_CountryOFTT.Visibility = ViewStates.Gone;
                txt_CountryUFTT.Visibility = ViewStates.Gone;
                txt_CountryReteyTime.Visibility = ViewStates.Gone;

                sp_CountrySetting.Visibility = ViewStates.Gone;
                edt_CountryOverVoltTripTime.Visibility = ViewStates.Gone;
                edt_CountryUnderVoltTripTime.Visibility = ViewStates.Gone;
                edt_CountryOverFreqTripTime.Visibility = ViewStates.Gone;
                edt_CountryUnderFreqTripTime.Visibility = ViewStates.Gone;
                edt_CountryRetryTime.Visibility = ViewStates.Gone;

                sp_CountrySetting_For_Specific.Visibility = ViewStates.Gone;
                txt_CountrySetting_ForSpecific.Visibility = ViewStates.Gone;
            }
            else
            {
                // At 999 or above these widgets are shown; the specific spinner and its label are
                // not touched here and keep the visibility set for the machine type above.
                txt_CountrySetting.Visibility = ViewStates.Visible;
                txt_CountryOVTT.Visibility = ViewStates.Visible;
                txt_CountryUVTT.Visibility = ViewStates.Visible;
                txt_CountryOFTT.Visibility = ViewStates.Visible;
                txt_CountryUFTT.Visibility = ViewStates.Visible;
                txt_CountryReteyTime.Visibility = ViewStates.Visible;

                sp_CountrySetting.Visibility = ViewStates.Visible;
                edt_CountryOverVoltTripTime.Visibility = ViewStates.Visible;
                edt_CountryUnderVoltTripTime.Visibility = ViewStates.Visible;
                edt_CountryOverFreqTripTime.Visibility = ViewStates.Visible;
                edt_CountryUnderFreqTripTime.Visibility = ViewStates.Visible;
                edt_CountryRetryTime.Visibility = ViewStates.Visible;
            }

            // Must happen before any selection event reaches countrySettingFuc, which writes into
            // _CountryData[0]; spinner selection callbacks come through the UI message queue after
            // this method returns, so the end of findViews is early enough.
            initCountryData();

        }


        private void CheckStatus(Object state)
        {
            // This local shadows the mts field but is the same object that findViews passed as the
            // timer state.
            TimerExampleState mts = (TimerExampleState)state;

            // CheckStatus runs on a thread-pool thread, so every view change is posted through
            // _CountryHandler to the UI thread.
            _CountryHandler.Post(() =>
            {
                // Each tick swaps the Read button between the pink and the normal background,
                // giving a blink with a one-second period.
                btnFlag = !btnFlag;
                if (btnFlag)
                {
                    btn_CountryRead.SetBackgroundResource(Resource.Drawable.ButtonPink);
                }
                else
                {
                    btn_CountryRead.SetBackgroundResource(Resource.Drawable.Buttonstyle);
                }
            });


            // firstRead is set on the UI thread by the read check; once a tick sees it, the button
            // gets its final text and pink background and the timer is stopped.
            if (firstRead == true)
            {
                try
                {
                    _CountryHandler.Post(() =>
                    {
                        btn_CountryRead.Text = _Countryres.GetString(Resource.String.Bai);
                        btn_CountryRead.SetBackgroundResource(Resource.Drawable.ButtonPink);
                    });
                    // Disposing from inside the callback stops further ticks; the empty catch
                    // ignores a failure here, and the two assignments below still run.
                    mts.tmr.Dispose();
                }
                catch
                {
                }

                // With tmr null, OnPause's null-conditional call skips the dispose.
                mts.tmr = null;
                mts.counter = 0;
            }



        }



        private void Sp_CountrySetting_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            _settingCountryValue();
        }

        private void sp_CountrySetting_For_Specific_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Console.WriteLine("_settingCountryValue_For_Specific  !!!!!!!!!!!!!!!!!!!!!");
            // The list for the new system voltage and the new _C09F must be in place before
            // _settingCountryValue maps the country row to a Country and converts voltages for
            // that class.
            _settingCountryValue_For_Specific();
            _settingCountryValue();
        }




        private void _settingCountryValue()
        {
            Console.WriteLine("sp_CountrySetting         " + sp_CountrySetting.SelectedItemPosition.ToString());

            // Row 0 is the first preset of whichever list is showing, so its Country depends on
            // machine type and system voltage: on _55k, rows 0 and 2 give Taiwan01, rows 1 and 3
            // give Taiwan_277V_01, row 4 gives CNS_230_03 and row 5 gives CNS_288_03.
            if (sp_CountrySetting.SelectedItemPosition == 0)     //台灣(60Hz,63V~55V)外島(60Hz,61V~55V)
            {
                if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
                {
                    // Presets lock both the four threshold fields and the trip-time and retry
                    // fields; the permission check at the end of this method gives limited users
                    // the threshold fields back.
                    edtObjEnable(false, false);
                    if (sp_CountrySetting_For_Specific.SelectedItemId == 0)
                    {
                        _CountrySelect = Country.Taiwan01;
                    }
                    else if (sp_CountrySetting_For_Specific.SelectedItemId == 1)
                    {
                        _CountrySelect = Country.CNS_230_03;
                    }
                }
                else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
                {
                    edtObjEnable(false, false);
                    if (sp_CountrySetting_For_Specific.SelectedItemId == 0 || sp_CountrySetting_For_Specific.SelectedItemId == 2)
                    {
                        _CountrySelect = Country.Taiwan01;
                    }
                    else if (sp_CountrySetting_For_Specific.SelectedItemId == 1 || sp_CountrySetting_For_Specific.SelectedItemId == 3)
                    {
                        _CountrySelect = Country.Taiwan_277V_01;
                    }
                    else if (sp_CountrySetting_For_Specific.SelectedItemId == 4)
                    {
                        _CountrySelect = Country.CNS_230_03;
                    }
                    else if (sp_CountrySetting_For_Specific.SelectedItemId == 5)
                    {
                        _CountrySelect = Country.CNS_288_03;
                    }
                }
            }
            else if (sp_CountrySetting.SelectedItemPosition == 1)     //台灣(60Hz,63V~57V)外島(60Hz,61V~57V)
            {
                // Row 1 is the second preset in the five-row lists but Customer in the two-row
                // 230V and 288V lists, which is why _7k200 row 1 and _55k rows 4 and 5 select
                // Customer here.
                if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
                {
                    edtObjEnable(false, false);
                    if (sp_CountrySetting_For_Specific.SelectedItemId == 0)
                    {
                        _CountrySelect = Country.OffshoreIslands01;
                    }
                    else if (sp_CountrySetting_For_Specific.SelectedItemId == 1)
                    {
                        //111.03.29 進階模式權限
                        bool tmp=false;
                        // Customer always unlocks the threshold fields; the trip-time and retry
                        // fields are unlocked only at permission 999 or above.
                        if (AppUtility.Permissions >= 999)
                        {
                            tmp = true;

                        }

                        edtObjEnable(true, tmp);
                        _CountrySelect = Country.Customer;
                    }
                }
                else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
                {
                    edtObjEnable(false, false);
                    if (sp_CountrySetting_For_Specific.SelectedItemId == 0 || sp_CountrySetting_For_Specific.SelectedItemId == 2)
                    {
                        _CountrySelect = Country.OffshoreIslands01;
                    }
                    else if (sp_CountrySetting_For_Specific.SelectedItemId == 1 || sp_CountrySetting_For_Specific.SelectedItemId == 3)
                    {
                        _CountrySelect = Country.OffshoreIslands_277V_01;
                    }
                    else if (sp_CountrySetting_For_Specific.SelectedItemId == 4 || sp_CountrySetting_For_Specific.SelectedItemId == 5)
                    {
                        //111.03.29 進階模式權限
                        bool tmp = false;
                        if (AppUtility.Permissions >= 999)
                        {
                            tmp = true;

                        }

                        edtObjEnable(true, tmp);
                        _CountrySelect = Country.Customer;
                    }
                }
            }
            else if (sp_CountrySetting.SelectedItemPosition == 2)     //CNS62V 60Hz V~58V
            {
                // Rows 2 and 3 exist only in the five-row lists; on _55k, system-voltage rows 0, 2
                // and 4 pick the 220V-type preset and rows 1, 3 and 5 the 277V-type preset.
                if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
                {
                    edtObjEnable(false, false);
                    _CountrySelect = Country.CNS02;
                }
                else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
                {
                    if (sp_CountrySetting_For_Specific.SelectedItemId == 0 || sp_CountrySetting_For_Specific.SelectedItemId == 2 || sp_CountrySetting_For_Specific.SelectedItemId == 4)
                    {
                        edtObjEnable(false, false);
                        _CountrySelect = Country.CNS02;
                    }
                    else if (sp_CountrySetting_For_Specific.SelectedItemId == 1 || sp_CountrySetting_For_Specific.SelectedItemId == 3 || sp_CountrySetting_For_Specific.SelectedItemId == 5)
                    {
                        edtObjEnable(false, false);
                        _CountrySelect = Country.CNS_277_02;
                    }

                }
            }
            else if (sp_CountrySetting.SelectedItemPosition == 3)     //CNS60V 60Hz V~57V
            {
                if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
                {
                    edtObjEnable(false, false);
                    _CountrySelect = Country.CNS03;
                }
                else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
                {
                    if (sp_CountrySetting_For_Specific.SelectedItemId == 0 || sp_CountrySetting_For_Specific.SelectedItemId == 2 || sp_CountrySetting_For_Specific.SelectedItemId == 4)
                    {
                        edtObjEnable(false, false);
                        _CountrySelect = Country.CNS03;
                    }
                    else if (sp_CountrySetting_For_Specific.SelectedItemId == 1 || sp_CountrySetting_For_Specific.SelectedItemId == 3 || sp_CountrySetting_For_Specific.SelectedItemId == 5)
                    {
                        edtObjEnable(false, false);
                        _CountrySelect = Country.CNS_277_03;
                    }
                }
            }
            else if (sp_CountrySetting.SelectedItemPosition == 4)     //自訂 V~V
            {
                //111.03.29 進階模式權限
                bool tmp = false;
                // Row 4 is Customer in both five-row lists, whatever the machine type.
                if (AppUtility.Permissions >= 999)
                {
                    tmp = true;

                }
                edtObjEnable(true, tmp);
                _CountrySelect = Country.Customer;

            }

            // For limited users the four threshold fields stay editable even on a preset;
            // Btn_CountryWrtir_Click turns any change to them into a Customer write.
            if (AppUtility.Permissions < 999)
            {
                edt_CountryOPV.Enabled = true;
                edt_CountryUPV.Enabled = true;
                edt_CountryOverFreq.Enabled = true;
                edt_CountryUnderFreq.Enabled = true;
            }


            Console.WriteLine("-------------" + _CountrySelect);
            // Loads the chosen preset into the fields and the country code; before the first read
            // it blanks everything again.
            countrySettingFuc(_CountrySelect);

        }

        private void edtObjEnable(Boolean p1, Boolean p2)
        {
            // p1 switches the four threshold fields and p2 the five trip-time and retry fields;
            // the line-voltage fields are always disabled because they are computed from OPV and
            // UPV.
            edt_CountryOPV.Enabled = p1;
            edt_CountryUPV.Enabled = p1;
            edt_CountryOverFreq.Enabled = p1;
            edt_CountryUnderFreq.Enabled = p1;

            edt_CountryOLV.Enabled = false;
            edt_CountryULV.Enabled = false;

            //判斷是否開啟進階模式
            edt_CountryOverVoltTripTime.Enabled = p2;
            edt_CountryUnderVoltTripTime.Enabled = p2;
            edt_CountryOverFreqTripTime.Enabled = p2;
            edt_CountryUnderFreqTripTime.Enabled = p2;
            edt_CountryRetryTime.Enabled = p2;
        }




        private void resetCountrySpinner_for_Read()//用於讀取之後，重新設定spinner內容
        {


            // The voltage class arrives as a string in _CountryData[0] and is parsed here; the
            // list has to match it before the read check selects a country row in it.
            int tmp = Convert.ToInt32(_CountryData[0]._CountryC09F);

            if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
            {
                // _55k: classes 0 and 5 use the 220V labels, 1 and 2 the 277V labels, 3 the 230V
                // pair and 4 the 288V pair; any other value keeps the current list.
                if (tmp == 0 || tmp == 5)
                {
                    data.Clear();
                    foreach (string s in str220)
                    {
                        data.Add(new CountrySpinnerAdapter(s));
                    }
                }

                else if (tmp == 1 || tmp == 2)
                {
                    data.Clear();
                    foreach (string s in str277)
                    {
                        data.Add(new CountrySpinnerAdapter(s));
                    }
                }
                else if (tmp == 3)
                {
                    data.Clear();
                    foreach (string s in str230)
                    {
                        data.Add(new CountrySpinnerAdapter(s));
                    }
                }

                else if (tmp == 4)
                {
                    data.Clear();
                    foreach (string s in str288)
                    {
                        data.Add(new CountrySpinnerAdapter(s));
                    }
                }
            }



            if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
            {
                // _7k200 rebuilds only for classes 0 and 3; other values keep the current list.
                if (tmp == 0)
                {
                    data.Clear();
                    foreach (string s in str220)
                    {
                        data.Add(new CountrySpinnerAdapter(s));
                    }
                }

                else if (tmp == 3)
                {
                    data.Clear();
                    foreach (string s in str230)
                    {
                        data.Add(new CountrySpinnerAdapter(s));
                    }
                }
            }

            // Refreshes the country spinner after the in-place rebuild.
            adpater.NotifyDataSetChanged();

        }




        private void _settingCountryValue_For_Specific()
        {

            // Mirrors resetCountrySpinner_for_Read, but chooses the list from the specific-spinner
            // row instead of the class read from the device: rows 0 and 2 give 220V labels, 1 and
            // 3 give 277V, 4 gives 230V and 5 gives 288V.
            if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
            {
                if (sp_CountrySetting_For_Specific.SelectedItemId == 0 || sp_CountrySetting_For_Specific.SelectedItemId == 2)
                {
                    data.Clear();
                    foreach (string s in str220)
                    {
                        data.Add(new CountrySpinnerAdapter(s));
                    }
                }
                else if (sp_CountrySetting_For_Specific.SelectedItemId == 1 || sp_CountrySetting_For_Specific.SelectedItemId == 3)
                {
                    data.Clear();
                    foreach (string s in str277)
                    {
                        data.Add(new CountrySpinnerAdapter(s));

                    }
                }

                else if (sp_CountrySetting_For_Specific.SelectedItemId == 4)
                {

                    data.Clear();
                    foreach (string s in str230)
                    {
                        data.Add(new CountrySpinnerAdapter(s));

                    }
                }
                else if (sp_CountrySetting_For_Specific.SelectedItemId == 5)
                {


                    data.Clear();
                    foreach (string s in str288)
                    {
                        data.Add(new CountrySpinnerAdapter(s));

                    }
                }
            }

            if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
            {
                if (sp_CountrySetting_For_Specific.SelectedItemId == 0)
                {
                    data.Clear();
                    foreach (string s in str220)
                    {
                        data.Add(new CountrySpinnerAdapter(s));
                    }
                }
                else if (sp_CountrySetting_For_Specific.SelectedItemId == 1)
                {
                    data.Clear();
                    foreach (string s in str230)
                    {
                        data.Add(new CountrySpinnerAdapter(s));

                    }
                }
            }







            // Refreshes the country spinner after its rows were replaced.
            adpater.NotifyDataSetChanged();


            // Repeats the mapping in findViews; both must stay in step with
            // Btn_CountryWrtir_Click, which writes the same class codes into _CountryWriteC09F.
            if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
            {
                if (sp_CountrySetting_For_Specific.SelectedItemId == 0)
                {
                    _C09F = 0;
                }
                else if (sp_CountrySetting_For_Specific.SelectedItemId == 1)
                {
                    _C09F = 3;
                }
            }
            else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
            {
                if (sp_CountrySetting_For_Specific.SelectedItemId == 0)
                {
                    _C09F = 0;
                }   //220vAC系統    
                else if (sp_CountrySetting_For_Specific.SelectedItemId == 1)
                {
                    _C09F = 1;
                }   //277vAC系統        
                else if (sp_CountrySetting_For_Specific.SelectedItemId == 2)
                {
                    _C09F = 5;
                }   //380vAC系統
                else if (sp_CountrySetting_For_Specific.SelectedItemId == 3)
                {
                    _C09F = 2;
                }   //480vAC系統
                else if (sp_CountrySetting_For_Specific.SelectedItemId == 4)
                {
                    _C09F = 3;
                }   //230/400vAC系統
                else
                {
                    _C09F = 4;
                }   //288vAC系統
            }




        }


        //寫入鍵設定
        private void Btn_CountryWrtir_Click(object sender, EventArgs e)
        {
            // The write command is reset first, even when the write is then refused.
            SendAndReadThread.counteyWriteCmd = SendAndReadThread.sendCountryWriteCmd.Write1;
            // A write needs a prior successful read, because the Vpset lookup, the tmpCustomValue
            // comparison and nowID all use what that read stored.
            if (firstRead == false)
            {
                Toast.MakeText(this, _Countryres.GetString(Resource.String.country_NoRead), ToastLength.Short).Show();
                return;
            }


            // The dialog stays up until the delayed outcome check closes it, or until a validation
            // failure below closes it at once.
            _CountryProgressDialog.SetMessage(GetString(Resource.String.country_Writing));
            _CountryProgressDialog.SetCancelable(false);
            _CountryProgressDialog.Show();

            // 111.03.29 進階模式權限
            if (AppUtility.Permissions < 999)
            {
                try
                {
                    // For limited users, a difference between any of the four threshold fields and
                    // the values captured at the last read makes this a Customer write with
                    // country code 255. For example, changing over frequency from 61.0 to 62.0
                    // makes countryOF validate 62.0 and store 620 as {2, 108}.
                    if (!(tmpCustomValue[0].Equals(edt_CountryOPV.Text) && tmpCustomValue[1].Equals(edt_CountryUPV.Text) && tmpCustomValue[2].Equals(edt_CountryOverFreq.Text) && tmpCustomValue[3].Equals(edt_CountryUnderFreq.Text)))
                    {
                        _CountryData[0]._CountryCountryCode[1] = 255;
                        _CountrySelect = Country.Customer;
                    }
                }
                catch (Exception)
                {

                }
            }

            bool writeID_Flag = false, writeOV_Flag = false, writeUV_Flag = false, writeOF_Flag = false, writeUF_Flag = false,
                writeOVDT_Flag = false, writeUVDT_Flag = false, writeOFDT_Flag = false, writeUFDT_Flag = false, writeRetryTime_Flag = false;

            string writeIDFailtureCause = "", writeOVFailtureCause = "", writeUVFailtureCause = "", writeOFFailtureCause = "", writeUFFailtureCause = "",
            writeOVDTFailtureCause = "", writeUVDTFailtureCause = "", writeOFDTFailtureCause = "", writeUFDTFailtureCause = "",
            writeRetryTimeFailtureCause = "";

            // Vpset mapping: the value read from the device is looked up in the candidate tables,
            // and the entry at the same index in the selected class's table is written as a high
            // byte and a low byte.
            bool vpsetNotFound = true;
            int firstVpsetTable = 0;
            if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
            {
                // _7k200 starts at case 2 and searches only the 220V and 230V tables; _55k starts
                // at case 0 and searches all four.
                firstVpsetTable = 2;
            }
            else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
            {
                firstVpsetTable = 0;
            }


            for (int i = firstVpsetTable; i < 4; i++)
            {
                int[] vpsetTable = null;
                switch (i)
                {
                    case 0:
                        vpsetTable = vpsetValue277;
                        break;
                    case 1:
                        vpsetTable = vpsetValue288;
                        break;
                    case 2:
                        vpsetTable = vpsetValue220;
                        break;
                    case 3:
                        vpsetTable = vpsetValue230;
                        break;
                }

                for (int j = 0; j < vpsetTable.Length; j++)
                {
                    // Example: a read value of 294 is index 1 of vpsetValue277; with _C09F 3 the
                    // write gets vpsetValue230[1] = 244, stored as {244 / 256, 244 % 256} = {0,
                    // 244}.
                    if (vpsetTable[j] == _CountryData[0]._CountryReadeVpset)
                    {
                        vpsetNotFound = false;
                        if (_C09F == 0||_C09F == 5)
                        {
                            _CountryData[0]._CountryWriteVpset = new byte[] { Convert.ToByte(vpsetValue220[j] / 256), Convert.ToByte(vpsetValue220[j] % 256) };
                        }
                        else if(_C09F == 1||_C09F == 2)
                        {
                            _CountryData[0]._CountryWriteVpset = new byte[] { Convert.ToByte(vpsetValue277[j] / 256), Convert.ToByte(vpsetValue277[j] % 256) };
                        }
                        else if(_C09F == 3)
                        {
                            _CountryData[0]._CountryWriteVpset = new byte[] { Convert.ToByte(vpsetValue230[j] / 256), Convert.ToByte(vpsetValue230[j] % 256) };
                        }
                        else if(_C09F == 4)
                        {
                            _CountryData[0]._CountryWriteVpset = new byte[] { Convert.ToByte(vpsetValue288[j] / 256), Convert.ToByte(vpsetValue288[j] % 256) };
                        }

                        // This ends the inner loop only; the outer loop still scans the later
                        // tables, so a value present in two tables, such as 302, finishes with the
                        // index from the later one.
                        j = vpsetTable.Length;
                    }

                }
            }

            // With no match, the first entry of the selected class's table is used, for example
            // 231 as {0, 231} for classes 0 and 5.
            if (vpsetNotFound == true)
            {

                if (_C09F == 0 || _C09F == 5)
                {
                    _CountryData[0]._CountryWriteVpset = new byte[] { Convert.ToByte(vpsetValue220[0] / 256), Convert.ToByte(vpsetValue220[0] % 256) };
                }
                else if (_C09F == 1||_C09F == 2)
                {
                    _CountryData[0]._CountryWriteVpset = new byte[] { Convert.ToByte(vpsetValue277[0] / 256), Convert.ToByte(vpsetValue277[0] % 256) };
                }
                else if (_C09F == 3)
                {
                    _CountryData[0]._CountryWriteVpset = new byte[] { Convert.ToByte(vpsetValue230[0] / 256), Convert.ToByte(vpsetValue230[0] % 256) };
                }
                else if (_C09F == 4)
                {
                    _CountryData[0]._CountryWriteVpset = new byte[] { Convert.ToByte(vpsetValue288[0] / 256), Convert.ToByte(vpsetValue288[0] % 256) };
                }

            }

            // The region ID must be non-empty and from 1 to 252; only the low byte of
            // _CountryWriteID is set, so 17 is stored as 17 in byte [1] and byte [0] keeps its
            // previous value.
            if (edt_CountryID.Text != "" && Convert.ToInt32(edt_CountryID.Text) > 0 && Convert.ToInt32(edt_CountryID.Text) <= 252)
            {
                _CountryData[0]._CountryWriteID[1] = Convert.ToByte(Convert.ToInt32(edt_CountryID.Text));
                writeID_Flag = true;
            }
            else
            {
                writeIDFailtureCause = _Countryres.GetString(Resource.String.country_Region);
            }



            // The class code to write repeats the _C09F mapping, here driven by
            // SelectedItemPosition; only byte [1] is set.
            if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
            {
                if (sp_CountrySetting_For_Specific.SelectedItemPosition == 0)
                {
                    _CountryData[0]._CountryWriteC09F[1] = 0;
                }
                else if (sp_CountrySetting_For_Specific.SelectedItemPosition == 1)
                {
                    _CountryData[0]._CountryWriteC09F[1] = 3;
                }
            }
            else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
            {
                if (sp_CountrySetting_For_Specific.SelectedItemPosition == 0)
                {
                    _CountryData[0]._CountryWriteC09F[1] = 0;
                }
                else if (sp_CountrySetting_For_Specific.SelectedItemPosition == 1)
                {
                    _CountryData[0]._CountryWriteC09F[1] = 1;
                }
                else if (sp_CountrySetting_For_Specific.SelectedItemPosition == 2)
                {
                    _CountryData[0]._CountryWriteC09F[1] = 5;
                }
                else if (sp_CountrySetting_For_Specific.SelectedItemPosition == 3)
                {
                    _CountryData[0]._CountryWriteC09F[1] = 2;
                }
                else if (sp_CountrySetting_For_Specific.SelectedItemPosition == 4)
                {
                    _CountryData[0]._CountryWriteC09F[1] = 3;
                }
                else if (sp_CountrySetting_For_Specific.SelectedItemPosition == 5)
                {
                    _CountryData[0]._CountryWriteC09F[1] = 4;
                }
            }



            // Each countryXX call fills its write bytes in _CountryData[0] for _CountrySelect and
            // returns false only when Customer input is rejected. All ten run even after an
            // earlier failure, so every cause is collected for one message.
            writeOV_Flag = countryOV(_CountrySelect);
            if (writeOV_Flag == false)
            {
                // The message names the OPV field for classes 0, 5 and 3 and the OLV field for 1,
                // 2 and 4, matching the range groups countryOV applies.
                if (_C09F == 0 || _C09F == 5||_C09F == 3)
                {
                    writeOVFailtureCause = _Countryres.GetString(Resource.String.country_OPV);
                }
                else if (_C09F == 1 || _C09F == 2 || _C09F == 4)
                {
                    writeOVFailtureCause = _Countryres.GetString(Resource.String.country_OLV);
                }
                
            }








            // Same rule as over voltage: the message names UPV or ULV depending on the class
            // group.
            writeUV_Flag = countryUV(_CountrySelect);
            if (writeUV_Flag == false)
            {
                if (_C09F == 0 || _C09F == 5 || _C09F == 3)
                {
                    writeUVFailtureCause = _Countryres.GetString(Resource.String.country_UPV);
                }
                else if (_C09F == 1 || _C09F == 2 || _C09F == 4)
                {
                    writeUVFailtureCause = _Countryres.GetString(Resource.String.country_ULV);
                }
                
            }






            // Frequency, trip-time and retry failures name their field whatever the voltage class.
            writeOF_Flag = countryOF(_CountrySelect);
            if (writeOF_Flag == false)
            {
                writeOFFailtureCause = _Countryres.GetString(Resource.String.country_OverFreq);
            }






            writeUF_Flag = countryUF(_CountrySelect);
            if (writeUF_Flag == false)
            {
                writeUFFailtureCause = _Countryres.GetString(Resource.String.country_UnderFreq);
            }






            writeOVDT_Flag = countryOVDT(_CountrySelect);
            if (writeOVDT_Flag == false)
            {
                writeOVDTFailtureCause = _Countryres.GetString(Resource.String.country_OverVoltTripTime);
            }






            writeUVDT_Flag = countryUVDT(_CountrySelect);
            if (writeUVDT_Flag == false)
            {
                writeUVDTFailtureCause = _Countryres.GetString(Resource.String.country_UnderVoltTripTime);
            }






            writeOFDT_Flag = countryOFDT(_CountrySelect);
            if (writeOFDT_Flag == false)
            {
                writeOFDTFailtureCause = _Countryres.GetString(Resource.String.country_OverFreqTripTime);
            }






            writeUFDT_Flag = countryUFDT(_CountrySelect);
            if (writeUFDT_Flag == false)
            {
                writeUFDTFailtureCause = _Countryres.GetString(Resource.String.country_UnderFreqTripTime);
            }





            writeRetryTime_Flag = countryRetryTime(_CountrySelect);
            if (writeRetryTime_Flag == false)
            {
                writeRetryTimeFailtureCause = _Countryres.GetString(Resource.String.country_RetryTime);
            }







            // The non-short-circuit & evaluates every flag; all ten must be true before the write
            // is marked as pending.
            if (writeID_Flag & writeOV_Flag & writeUV_Flag & writeOF_Flag & writeUF_Flag &
                writeOVDT_Flag & writeUVDT_Flag & writeOFDT_Flag & writeUFDT_Flag & writeRetryTime_Flag)
            {
                // The raised flag marks the write as pending; the check below decides the outcome
                // from whether it is still raised ten seconds later.
                _CountryWriteFlag = true;

                _CountryHandler.PostDelayed(() =>
                {
                    try
                    {
                        // Errors from Dismiss are ignored so the outcome toast still appears.
                        _CountryProgressDialog.Dismiss();
                    }
                    catch
                    {
                    }
                    // A flag still raised after ten seconds counts as success: it is cleared and
                    // the write command is reset to Write1.
                    if (_CountryWriteFlag)
                    {
                        _CountryWriteFlag = false;
                        SendAndReadThread.counteyWriteCmd = SendAndReadThread.sendCountryWriteCmd.Write1;
                        Toast.MakeText(this, _Countryres.GetString(Resource.String.Write_Success), ToastLength.Short).Show();
                    }
                    else
                    {
                        Toast.MakeText(this, _Countryres.GetString(Resource.String.Writing_Error), ToastLength.Short).Show();

                        // On error, the Bluetooth link is dropped only when the region ID field
                        // differs from the ID captured at the last read.
                        if (!nowID.Equals(edt_CountryID.Text))
                        {
                            GattCallBackClass.mBluetoothGatt.Disconnect();
                        }
                    }

                }, 10000);


            }
            else
            {

                // Validation failure: nothing is marked pending, the dialog closes at once and a
                // single long toast appends the cause text of every check that failed.
                _CountryProgressDialog.Dismiss();
                Toast.MakeText(this, _Countryres.GetString(Resource.String.Write_Success) + writeIDFailtureCause + writeOVFailtureCause + writeUVFailtureCause +
                    writeOFFailtureCause + writeUFFailtureCause + writeOVDTFailtureCause + writeUVDTFailtureCause +
                    writeOFDTFailtureCause + writeUFDTFailtureCause + writeRetryTimeFailtureCause, ToastLength.Long).Show();

                writeIDFailtureCause = "";
                writeOVFailtureCause = "";
                writeUVFailtureCause = "";
                writeOFFailtureCause = "";
                writeUFFailtureCause = "";
                writeOVDTFailtureCause = "";
                writeUVDTFailtureCause = "";
                writeOFDTFailtureCause = "";
                writeUFDTFailtureCause = "";
                writeRetryTimeFailtureCause = "";
            }
        }


        //讀取鍵設定
        private void Btn_CountryRead_Click(object sender, EventArgs e)
        {

            // Sets the read request and raises _CountryReadFlag; the queued check seven seconds
            // later decides success by whether the flag was cleared in the meantime.
            SendAndReadThread.countryReadCmd = SendAndReadThread.sendCountryReadCmd.Request1;

            _CountryProgressDialog.SetMessage(GetString(Resource.String.country_Read));
            _CountryProgressDialog.SetCancelable(false);
            _CountryProgressDialog.Show();

            _CountryReadFlag = true;

            _CountryHandler.PostDelayed(() =>
            {
                try
                {
                    // Errors from Dismiss are ignored so the check continues either way.
                    _CountryProgressDialog.Dismiss();
                }
                catch
                {
                }

                // A cleared flag is treated as a finished read whose values are in
                // _CountryData[0].
                if (!_CountryReadFlag)
                {
                    // The country list must match the class just read before the rows are selected
                    // in it below.
                    resetCountrySpinner_for_Read();

                    if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
                    {
                        // _7k200 keeps classes 0 and 3 and turns anything else into 0.
                        int tmp = Convert.ToInt32(_CountryData[0]._CountryC09F);
                        if (tmp == 0)
                        {
                            _C09F = 0;
                        }
                        else if (tmp == 3)
                        {
                            _C09F = 3;
                        }
                        else
                        {
                            _C09F = 0;
                        }

                        // Class "0" selects the 220V row and "3" the 230V row; any other string
                        // leaves the specific spinner where it is.
                        if (_CountryData[0]._CountryC09F.ToString() == "0")
                        {
                            sp_CountrySetting_For_Specific.SetSelection(0);
                        }
                        else if (_CountryData[0]._CountryC09F.ToString() == "3")
                        {
                            sp_CountrySetting_For_Specific.SetSelection(1);
                        }






                        // Country codes 23, 24, 30 and 32 are the codes countrySettingFuc writes
                        // for Taiwan01, OffshoreIslands01, CNS02 and CNS03, and they select rows 0
                        // to 3; 255 and any unknown code select Customer in row 4.
                        if (_C09F == 0)
                        {
                            if (_CountryData[0]._CountryCountryCode[1] == 23)
                            {
                                sp_CountrySetting.SetSelection(0);
                            }
                            else if (_CountryData[0]._CountryCountryCode[1] == 24)
                            {
                                sp_CountrySetting.SetSelection(1);
                            }
                            else if (_CountryData[0]._CountryCountryCode[1] == 30)
                            {
                                sp_CountrySetting.SetSelection(2);
                            }
                            else if (_CountryData[0]._CountryCountryCode[1] == 32)
                            {
                                sp_CountrySetting.SetSelection(3);
                            }
                            else if (_CountryData[0]._CountryCountryCode[1] == 255)
                            {
                                sp_CountrySetting.SetSelection(4);
                            }
                            else
                            {
                                sp_CountrySetting.SetSelection(4);
                            }
                        }
                        else if (_C09F == 3)
                        {
                            // In the two-row 230V list, code 34 (CNS_230_03) selects row 0 and
                            // every other code selects Customer.
                            if (_CountryData[0]._CountryCountryCode[1] == 34)
                            {
                                sp_CountrySetting.SetSelection(0);
                            }
                            else if (_CountryData[0]._CountryCountryCode[1] == 255)
                            {
                                sp_CountrySetting.SetSelection(1);
                            }
                            else
                            {
                                sp_CountrySetting.SetSelection(1);
                            }
                        }
                    }
                    else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
                    {
                        // _55k keeps classes 1 to 5 and maps 0 or any out-of-range value to 0.
                        int tmp = Convert.ToInt32(_CountryData[0]._CountryC09F);
                        if (tmp > 0 && tmp <= 5)
                        {
                            _C09F = tmp;
                        }
                        else
                        {
                            _C09F = 0;
                        }

                        // The rows follow the findViews mapping, in which classes 0, 1, 5, 2 and 3
                        // sit at rows 0 to 4; any other string, "4" included, selects row 0.
                        if (_CountryData[0]._CountryC09F.ToString() == "0")
                        {
                            sp_CountrySetting_For_Specific.SetSelection(0);
                        }
                        else if (_CountryData[0]._CountryC09F.ToString() == "1")
                        {
                            sp_CountrySetting_For_Specific.SetSelection(1);
                        }
                        else if (_CountryData[0]._CountryC09F.ToString() == "5")
                        {
                            sp_CountrySetting_For_Specific.SetSelection(2);
                        }
                        else if (_CountryData[0]._CountryC09F.ToString() == "2")
                        {
                            sp_CountrySetting_For_Specific.SetSelection(3);
                        }
                        else if (_CountryData[0]._CountryC09F.ToString() == "3")
                        {
                            sp_CountrySetting_For_Specific.SetSelection(4);
                        }
                        else
                        {
                            sp_CountrySetting_For_Specific.SetSelection(0);
                        }







                        Console.WriteLine("!!!!@@@" + _CountryData[0]._CountryCountryCode[1].ToString());

                        // The 220V-type list uses the same codes as the _7k200 branch: 23, 24, 30
                        // and 32 select rows 0 to 3, everything else selects Customer.
                        if (_C09F == 0 || _C09F == 5)
                        {
                            if (_CountryData[0]._CountryCountryCode[1] == 23)
                            {
                                sp_CountrySetting.SetSelection(0);
                            }
                            else if (_CountryData[0]._CountryCountryCode[1] == 24)
                            {
                                sp_CountrySetting.SetSelection(1);
                            }
                            else if (_CountryData[0]._CountryCountryCode[1] == 30)
                            {
                                sp_CountrySetting.SetSelection(2);
                            }
                            else if (_CountryData[0]._CountryCountryCode[1] == 32)
                            {
                                sp_CountrySetting.SetSelection(3);
                            }
                            else if (_CountryData[0]._CountryCountryCode[1] == 255)
                            {
                                sp_CountrySetting.SetSelection(4);
                            }
                            else
                            {
                                sp_CountrySetting.SetSelection(4);
                            }
                            Console.WriteLine("220V````!@@@" + _CountryData[0]._CountryCountryCode[1].ToString());
                        }
                        else if (_C09F == 1 || _C09F == 2)
                        {
                            // Codes 27, 28, 31 and 33 are the ones countrySettingFuc writes for
                            // Taiwan_277V_01, OffshoreIslands_277V_01, CNS_277_02 and CNS_277_03.
                            if (_CountryData[0]._CountryCountryCode[1] == 27)
                            {
                                sp_CountrySetting.SetSelection(0);
                            }
                            else if (_CountryData[0]._CountryCountryCode[1] == 28)
                            {
                                sp_CountrySetting.SetSelection(1);
                            }
                            else if (_CountryData[0]._CountryCountryCode[1] == 31)
                            {
                                sp_CountrySetting.SetSelection(2);
                            }
                            else if (_CountryData[0]._CountryCountryCode[1] == 33)
                            {
                                sp_CountrySetting.SetSelection(3);
                            }
                            else if (_CountryData[0]._CountryCountryCode[1] == 255)
                            {
                                sp_CountrySetting.SetSelection(4);
                            }
                            else
                            {
                                sp_CountrySetting.SetSelection(4);
                            }
                            Console.WriteLine("!!!````277V!@@@" + _CountryData[0]._CountryCountryCode[1].ToString());
                        }
                        else if (_C09F == 3)
                        {
                            // The 230V pair: code 34 selects the preset and anything else selects
                            // Customer.
                            if (_CountryData[0]._CountryCountryCode[1] == 34)
                            {
                                sp_CountrySetting.SetSelection(0);
                            }
                            else if (_CountryData[0]._CountryCountryCode[1] == 255)
                            {
                                sp_CountrySetting.SetSelection(1);
                            }
                            else
                            {
                                sp_CountrySetting.SetSelection(1);
                            }
                        }
                        else
                        {
                            // Class 4 uses the 288V list, whose last row is Customer.
                            sp_CountrySetting.SetSelection(sp_CountrySetting.Adapter.Count - 1);
                        }
                    }


                    Console.WriteLine("111111111111      " + sp_CountrySetting.SelectedItemPosition.ToString());


                    // firstRead must be true before _settingCountryValue runs, or
                    // countrySettingFuc would blank the fields again; the preset it loads is then
                    // overwritten below by the device's own values.
                    firstRead = true;
                    _settingCountryValue();

                    Console.WriteLine("22222222222      " + sp_CountrySetting.SelectedItemPosition.ToString());

                    //設定地區碼
                    edt_CountryID.Text = _CountryData[0]._CountryReadID;
                    // Captured for the disconnect decision after a failed write.
                    nowID = edt_CountryID.Text;

                    //設定電壓
                    edt_CountryOPV.Text = _CountryData[0]._CountryReadOverVoltL1;
                    edt_CountryUPV.Text = _CountryData[0]._CountryReadUnderVoltL1;


                    //設定電壓轉換
                    if (_C09F == 0 || _C09F == 5 || _C09F == 3)
                    {
                        // Line-voltage fields are converted from the read values with table pair 0
                        // and 1 for classes 0, 5 and 3 and pair 2 and 3 for classes 1, 2 and 4.
                        this.edt_CountryOLV.Text = fc.VoltageConverter(_CountryData[0]._CountryReadOverVoltL1, fc.getVoltTable(0), fc.getVoltTable(1));
                        this.edt_CountryULV.Text = fc.VoltageConverter(_CountryData[0]._CountryReadUnderVoltL1, fc.getVoltTable(0), fc.getVoltTable(1));
                    }
                    else if (_C09F == 1 || _C09F == 2 || _C09F == 4)
                    {
                        this.edt_CountryOLV.Text = fc.VoltageConverter(_CountryData[0]._CountryReadOverVoltL1, fc.getVoltTable(2), fc.getVoltTable(3));
                        this.edt_CountryULV.Text = fc.VoltageConverter(_CountryData[0]._CountryReadUnderVoltL1, fc.getVoltTable(2), fc.getVoltTable(3));
                    }



                    // The remaining fields show the device's strings as stored in _CountryData[0],
                    // with no conversion here.
                    edt_CountryOverFreq.Text = _CountryData[0]._CountryReadOverFreq60Hz;
                    edt_CountryUnderFreq.Text = _CountryData[0]._CountryReadUnderFreq60Hz;
                    edt_CountryOverVoltTripTime.Text = _CountryData[0]._CountryReadOverVoltL1DT;
                    edt_CountryUnderVoltTripTime.Text = _CountryData[0]._CountryReadUnderVoltL1DT;
                    edt_CountryOverFreqTripTime.Text = _CountryData[0]._CountryReadOverFreqDT;
                    edt_CountryUnderFreqTripTime.Text = _CountryData[0]._CountryReadUnderFreqDT;
                    edt_CountryRetryTime.Text = _CountryData[0]._CountryReadRetryTime;

                    //111.03.29 進階模式權限
                    tmpCustomValue[2] = edt_CountryOverFreq.Text;
                    // The snapshot is taken from the fields just filled, so a limited user's later
                    // edit is measured against the device values.
                    tmpCustomValue[3] = edt_CountryUnderFreq.Text;
                    tmpCustomValue[0] = edt_CountryOPV.Text;
                    tmpCustomValue[1] = edt_CountryUPV.Text;


                    Toast.MakeText(this, _Countryres.GetString(Resource.String.Read_Success), ToastLength.Short).Show();
                }
                else
                {
                    // On failure the flag is cleared and the read request is set again, so the
                    // next press starts from the same state.
                    _CountryReadFlag = false;
                    SendAndReadThread.countryReadCmd = SendAndReadThread.sendCountryReadCmd.Request1;

                    Toast.MakeText(this, _Countryres.GetString(Resource.String.Read_Fail), ToastLength.Short).Show();
                }

            }, 7000);


        }




        /**
        * 地區功能的函式區
        */
        private void countrySettingFuc(Country country)
        {
            // Loads the preset row for the country into the fields and stores its country code in
            // byte [1] of _CountryCountryCode; Customer keeps whatever the fields already hold.
            switch (country)
            {
                case Country.Taiwan01:            //台灣60hz 63V-55.1V 外島60hz 61V-55.1V
                    setEditText(countryEdtValue[(int)country]);
                    _CountryData[0]._CountryCountryCode[1] = 23;
                    break;
                case Country.OffshoreIslands01:         //台灣60hz 63V-57V 外島60hz 61V-57V
                    setEditText(countryEdtValue[(int)country]);
                    _CountryData[0]._CountryCountryCode[1] = 24;
                    break;
                case Country.CNS01:             //CNS62V 60hz 63V-57V
                    setEditText(countryEdtValue[(int)country]);
                    _CountryData[0]._CountryCountryCode[1] = 25;
                    break;
                case Country.CNS02:             //CNS60V 60hz 61V-58V
                    setEditText(countryEdtValue[(int)country]);
                    _CountryData[0]._CountryCountryCode[1] = 30;
                    break;
                case Country.Customer:             //客製化
                    // 255 marks a custom setting, and the read check maps it back to the Customer
                    // row.
                    _CountryData[0]._CountryCountryCode[1] = 255;
                    break;
                case Country.CNS_277CV:             //CNS 277V
                    setEditText(countryEdtValue[(int)country]);
                    _CountryData[0]._CountryCountryCode[1] = 26;
                    break;
                case Country.Taiwan_277V_01:             //Taiwan 277V
                    setEditText(countryEdtValue[(int)country]);
                    _CountryData[0]._CountryCountryCode[1] = 27;
                    break;
                case Country.OffshoreIslands_277V_01:             //OffshoreIslands 277V
                    setEditText(countryEdtValue[(int)country]);
                    _CountryData[0]._CountryCountryCode[1] = 28;
                    break;
                case Country.CNS_277_01CV:             //CNS 277V
                    setEditText(countryEdtValue[(int)country]);
                    _CountryData[0]._CountryCountryCode[1] = 29;
                    break;
                case Country.CNS_277_02:             //CNS 277V
                    setEditText(countryEdtValue[(int)country]);
                    _CountryData[0]._CountryCountryCode[1] = 31;
                    break;
                case Country.CNS03:             //CNS 60V
                    setEditText(countryEdtValue[(int)country]);
                    _CountryData[0]._CountryCountryCode[1] = 32;
                    break;
                case Country.CNS_277_03:             //CNS 60V 277V
                    setEditText(countryEdtValue[(int)country]);
                    _CountryData[0]._CountryCountryCode[1] = 33;
                    break;
                case Country.CNS_230_03:             //CNS 230V
                    setEditText(countryEdtValue[(int)country]);
                    _CountryData[0]._CountryCountryCode[1] = 34;
                    break;
                case Country.CNS_288_03:             //CNS 288V
                    setEditText(countryEdtValue[(int)country]);
                    _CountryData[0]._CountryCountryCode[1] = 35;
                    break;
            }

            Console.WriteLine("firstRead    " + firstRead.ToString());
            if (firstRead == false)              //第一次開啟載入資料(客製化)，等待接收結果顯示，其他下拉式選單不做變化
            {
                // Before the first read, the fields and the country code are cleared right after
                // the preset was loaded, so no preset values are shown yet.
                initialEditText();
            }
        }


        /**
        * 地區功能設定data
        */
        void setEditText(string[] str)
        {
            // Expects a nine-entry row from countryEdtValue; OPV and UPV are set last and are also
            // converted into the line-voltage fields.
            this.edt_CountryOverFreq.Text = str[2];
            this.edt_CountryUnderFreq.Text = str[3];
            this.edt_CountryOverVoltTripTime.Text = str[4];
            this.edt_CountryUnderVoltTripTime.Text = str[5];
            this.edt_CountryOverFreqTripTime.Text = str[6];
            this.edt_CountryUnderFreqTripTime.Text = str[7];
            this.edt_CountryRetryTime.Text = str[8];
            // Setting OPV and UPV raises their AfterTextChanged handlers, which convert again only
            // when Customer is selected.
            this.edt_CountryOPV.Text = str[0];
            this.edt_CountryUPV.Text = str[1];

            //設定電壓轉換
            if (_C09F == 0 || _C09F == 5 || _C09F == 3)
            {
                this.edt_CountryOLV.Text = fc.VoltageConverter(str[0], fc.getVoltTable(0), fc.getVoltTable(1));
                this.edt_CountryULV.Text = fc.VoltageConverter(str[1], fc.getVoltTable(0), fc.getVoltTable(1));
            }
            else if (_C09F == 1 || _C09F == 2)
            {
                this.edt_CountryOLV.Text = fc.VoltageConverter(str[0], fc.getVoltTable(2), fc.getVoltTable(3));
                this.edt_CountryULV.Text = fc.VoltageConverter(str[1], fc.getVoltTable(2), fc.getVoltTable(3));
            }
            else
            {
                // Any other class, 4 included, is converted with table pair 0 and 1 here.
                this.edt_CountryOLV.Text = fc.VoltageConverter(str[0], fc.getVoltTable(0), fc.getVoltTable(1));
                this.edt_CountryULV.Text = fc.VoltageConverter(str[1], fc.getVoltTable(0), fc.getVoltTable(1));
            }
        }




        private void Edt_CountryOPV_AfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {

            // Only Customer input is converted as it is typed; for presets, setEditText fills the
            // line-voltage fields itself.
            if (_CountrySelect == Country.Customer)
            {
                try
                {
                    if (_C09F == 0 || _C09F == 5 ||_C09F == 3)
                    {
                        // Converts the typed OPV text with the table pair of the class group: 0
                        // and 1 for classes 0, 5 and 3, 2 and 3 for classes 1, 2 and 4.
                        this.edt_CountryOLV.Text = fc.VoltageConverter(this.edt_CountryOPV.Text, fc.getVoltTable(0), fc.getVoltTable(1));
                    }
                    else if (_C09F == 1 || _C09F == 2 ||_C09F == 4)
                    {
                        this.edt_CountryOLV.Text = fc.VoltageConverter(this.edt_CountryOPV.Text, fc.getVoltTable(2), fc.getVoltTable(3));
                    }
                }
                catch (Exception e2)
                {
                    Console.WriteLine(e2.ToString());
                    // If the conversion throws, for example on text it cannot handle, OLV shows 0
                    // instead of stale text.
                    this.edt_CountryOLV.Text = "0";
                }


            }
        }



        private void Edt_CountryUPV_AfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {

            // Same rule as OPV: the ULV field follows UPV only for Customer, and a conversion that
            // throws shows 0.
            if (_CountrySelect == Country.Customer)
            {
                try
                {
                    if (_C09F == 0 || _C09F == 5 ||_C09F == 3)
                    {
                        this.edt_CountryULV.Text = fc.VoltageConverter(this.edt_CountryUPV.Text, fc.getVoltTable(0), fc.getVoltTable(1));
                    }
                    else if (_C09F == 1 || _C09F == 2 || _C09F == 4)
                    {
                        this.edt_CountryULV.Text = fc.VoltageConverter(this.edt_CountryUPV.Text, fc.getVoltTable(2), fc.getVoltTable(3));
                    }
                }
                catch (Exception e2)
                {
                    Console.WriteLine(e2.ToString());
                    this.edt_CountryULV.Text = "0";
                }


            }
        }


        /**
        * 初始化地區Widget
        */
        private void initialEditText()
        {
            // Blanks every value field; countrySettingFuc calls this while no read has succeeded.
            edt_CountryOverFreq.Text = "";
            edt_CountryUnderFreq.Text = "";
            edt_CountryOverVoltTripTime.Text = "";
            edt_CountryUnderVoltTripTime.Text = "";
            edt_CountryOverFreqTripTime.Text = "";
            edt_CountryUnderFreqTripTime.Text = "";
            edt_CountryRetryTime.Text = "";

            // The country code goes back to 0, a value countrySettingFuc never assigns.
            _CountryData[0]._CountryCountryCode[1] = 0;

            edt_CountryOPV.Text = "";
            edt_CountryUPV.Text = "";
            edt_CountryOLV.Text = "";
            edt_CountryULV.Text = "";
        }

        /**
        * 地區功能
        * 載入地區設定 - 過電壓
        */
        private Boolean countryOV(Country country)
        {
            // Presets pass four bytes to setOV: L1 high, L1 low, L2 high, L2 low, each value split
            // as value / 256 and value % 256; for example 264 = 1 * 256 + 8 gives {1, 8}.
            Boolean result = false;
            switch (country)
            {
                case Country.Taiwan01:
                    setOV(new byte[] { 1, 8, 1, 8 }); //264,264
                    result = true;
                    break;
                case Country.OffshoreIslands01:
                case Country.CNS01:
                case Country.CNS02:
                case Country.CNS03:
                    setOV(new byte[] { 0, 242, 1, 8 }); //242,264
                    result = true;
                    break;
                // Customer: OPV must parse as an integer within its class group's range, 229 to
                // 264 for classes 0, 5 and 3 or 288 to 333 for 1, 2 and 4; anything else,
                // including text that does not parse, returns false.
                case Country.Customer:
                    try
                    {
                        int inputValue = Convert.ToInt32(edt_CountryOPV.Text);
                        if (inputValue >= 229 && inputValue <= 264)
                        {
                            if (_C09F == 0||_C09F == 5||_C09F == 3)
                            {
                                // Only L1 is written for Customer, so L2 keeps its previous bytes;
                                // 250 is stored as {0, 250} and 300 as {1, 44}.
                                _CountryData[0]._CountryWriteOverVoltL1[0] = Convert.ToByte(inputValue / 256);
                                _CountryData[0]._CountryWriteOverVoltL1[1] = Convert.ToByte(inputValue % 256);
                                result = true;
                            }


                        }

                        if (inputValue >= 288 && inputValue <= 333)
                        {
                            if (_C09F == 1 || _C09F == 2||_C09F == 4)
                            {
                                _CountryData[0]._CountryWriteOverVoltL1[0] = Convert.ToByte(inputValue / 256);
                                _CountryData[0]._CountryWriteOverVoltL1[1] = Convert.ToByte(inputValue % 256);
                                result = true;
                            }


                        }
                    }
                    catch (Exception e)
                    {
                        result = false;
                    }
                    break;
                case Country.CNS_277CV:
                    setOV(new byte[] { 1, 49, 1, 118 }); //305,374
                    result = true;
                    break;
                case Country.Taiwan_277V_01:
                case Country.OffshoreIslands_277V_01:
                case Country.CNS_277_01CV:
                case Country.CNS_277_02:
                case Country.CNS_277_03:
                    setOV(new byte[] { 1, 49, 1, 49 }); //305,305
                    result = true;
                    break;
                case Country.CNS_230_03:
                    setOV(new byte[] { 0, 253, 1, 8}); //253,264
                    result = true;
                    break;
                case Country.CNS_288_03:
                    setOV(new byte[] { 1, 61, 1, 61}); //317,317
                    result = true;
                    break;
            }

            return result;
        }


        /**
        * 地區功能
        * 設定過電壓
        */
        void setOV(byte[] data)
        {
            // Splits the four bytes into the L1 and L2 over-voltage fields, high byte first.
            _CountryData[0]._CountryWriteOverVoltL1[0] = data[0];
            _CountryData[0]._CountryWriteOverVoltL1[1] = data[1];
            _CountryData[0]._CountryWriteOverVoltL2[0] = data[2];
            _CountryData[0]._CountryWriteOverVoltL2[1] = data[3];
        }

        /**
        * 地區功能
        * 載入地區設定 - 晚電壓
        */
        private Boolean countryUV(Country country)
        {
            // Every Country has a case, so false comes only from rejected Customer input; L1 and
            // L2 often differ, as with the 277V presets that use 214 for L2.
            Boolean result = false;
            switch (country)
            {
                case Country.Taiwan01:
                    setUV(new byte[] { 0, 170, 0, 170 }); //170,170
                    result = true;
                    break;
                case Country.OffshoreIslands01:
                    setUV(new byte[] { 0, 176, 0, 170 }); //176,170
                    result = true;
                    break;
                case Country.CNS01:
                    setUV(new byte[] { 0, 187, 0, 170 }); //187,170
                    result = true;
                    break;
                case Country.Customer:
                    try
                    {

                        int inputValue = Convert.ToInt32(edt_CountryUPV.Text);
                        // Customer: 170 to 211 for classes 0, 5 and 3, or 214 to 265 for 1, 2 and
                        // 4; only L1 is written, 265 becoming {1, 9}.
                        if (inputValue >= 170 && inputValue <= 211)
                        {
                            if (_C09F == 0 || _C09F == 5 ||_C09F == 3)
                            {
                                _CountryData[0]._CountryWriteUnderVoltL1[0] = Convert.ToByte(inputValue / 256);
                                _CountryData[0]._CountryWriteUnderVoltL1[1] = Convert.ToByte(inputValue % 256);
                                result = true;
                            }


                        }

                        if (inputValue >= 214 && inputValue <= 265)
                        {
                            if (_C09F == 1 || _C09F == 2 || _C09F == 4)
                            {
                                _CountryData[0]._CountryWriteUnderVoltL1[0] = Convert.ToByte(inputValue / 256);
                                _CountryData[0]._CountryWriteUnderVoltL1[1] = Convert.ToByte(inputValue % 256);
                                result = true;
                            }


                        }
                    }
                    catch (Exception e)
                    {
                        result = false;
                    }
                    break;
                case Country.CNS_277CV:
                    setUV(new byte[] { 0, 235, 0, 139 }); //235,139
                    result = true;
                    break;
                case Country.Taiwan_277V_01:
                    setUV(new byte[] { 0, 214, 0, 214 }); //214,214
                    result = true;
                    break;
                case Country.OffshoreIslands_277V_01:
                    setUV(new byte[] { 0, 222, 0, 214 }); //222,214
                    result = true;
                    break;
                case Country.CNS_277_01CV:
                    setUV(new byte[] { 0, 235, 0, 214 }); //235,214
                    result = true;
                    break;
                case Country.CNS02:
                    setUV(new byte[] { 0, 194, 0, 170 }); //194,170
                    result = true;
                    break;
                case Country.CNS_277_02:
                    setUV(new byte[] { 0, 244, 0, 214 }); //244,214
                    result = true;
                    break;
                case Country.CNS03:
                    setUV(new byte[] { 0, 193, 0, 170 }); //193,170
                    result = true;
                    break;
                case Country.CNS_277_03:
                    setUV(new byte[] { 0, 243, 0, 214 }); //243,214
                    result = true;
                    break;
                case Country.CNS_230_03:
                    setUV(new byte[] { 0, 202, 0, 170 }); //202,170
                    result = true;
                    break;
                case Country.CNS_288_03:
                    setUV(new byte[] { 0, 253, 0, 214 }); //253,214
                    result = true;
                    break;

            }
            return result;
        }


        /**
        * 地區功能
        * 設定晚電壓
        */
        void setUV(byte[] data)
        {
            // Splits the four bytes into the L1 and L2 under-voltage fields, high byte first.
            _CountryData[0]._CountryWriteUnderVoltL1[0] = data[0];
            _CountryData[0]._CountryWriteUnderVoltL1[1] = data[1];
            _CountryData[0]._CountryWriteUnderVoltL2[0] = data[2];
            _CountryData[0]._CountryWriteUnderVoltL2[1] = data[3];
        }


        /**
        * 地區功能
        * 載入地區設定 - 高頻
        */
        private Boolean countryOF(Country country)
        {
            // Frequencies are stored times ten, the scale the Customer path applies, with separate
            // 60 Hz and 50 Hz limits; for example {2, 118} = 2 * 256 + 118 = 630.
            Boolean result = false;
            switch (country)
            {
                case Country.Taiwan01:
                case Country.CNS01:
                case Country.Taiwan_277V_01:
                case Country.CNS_277_01CV:
                    setOF(new byte[] { 2, 118, 2, 18 }); //630,530
                    result = true;
                    break;
                case Country.OffshoreIslands01:
                case Country.CNS02:
                case Country.OffshoreIslands_277V_01:
                case Country.CNS_277_02:
                case Country.CNS03:
                case Country.CNS_277_03:
                case Country.CNS_230_03:
                case Country.CNS_288_03:
                    setOF(new byte[] { 2, 98, 2, 18 });//610,530
                    result = true;
                    break;
                case Country.Customer:
                    try
                    {
                        // Customer: 60.1 to 63 and at most four characters, so at most one
                        // decimal; 61.5 becomes 615, stored as {2, 103}. Only the 60 Hz limit is
                        // written.
                        if (Convert.ToDouble(edt_CountryOverFreq.Text) >= 60.1 && Convert.ToDouble(edt_CountryOverFreq.Text) <= 63 && (edt_CountryOverFreq.Text.Length <= 4))
                        {
                            // Convert.ToInt32 rounds to the nearest integer, so a product such as
                            // 60.1 * 10 landing just off 601 still gives 601.
                            int data = Convert.ToInt32(Convert.ToDouble(edt_CountryOverFreq.Text) * 10);
                            _CountryData[0]._CountryWriteOverFreq60Hz[0] = Convert.ToByte(data / 256);
                            _CountryData[0]._CountryWriteOverFreq60Hz[1] = Convert.ToByte(data % 256);
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    catch (Exception e)
                    {
                        result = false;
                    }
                    break;
                case Country.CNS_277CV:
                    setOF(new byte[] { 2, 98, 1, 254 }); //610,510
                    result = true;
                    break;
            }
            return result;
        }


        /**
        * 地區功能
        * 設定高頻
        */
        void setOF(byte[] data)
        {
            // The first pair goes to the 60 Hz limit and the second to the 50 Hz limit.
            _CountryData[0]._CountryWriteOverFreq60Hz[0] = data[0];
            _CountryData[0]._CountryWriteOverFreq60Hz[1] = data[1];
            _CountryData[0]._CountryWriteOverFreq50Hz[0] = data[2];
            _CountryData[0]._CountryWriteOverFreq50Hz[1] = data[3];
        }


        /**
        * 地區功能
        * 載入地區設定 - 低頻
        */
        private Boolean countryUF(Country country)
        {
            Boolean result = false;
            switch (country)
            {
                case Country.Taiwan01:
                case Country.OffshoreIslands01:
                case Country.CNS01:
                case Country.Taiwan_277V_01:
                case Country.OffshoreIslands_277V_01:
                case Country.CNS_277_01CV:
                    setUF(new byte[] { 2, 58, 1, 214 }); //570,470
                    result = true;
                    break;
                case Country.Customer:
                    try
                    {
                        // Customer: 57 to 59.9 and at most four characters; 58.5 becomes 585,
                        // stored as {2, 73}, in the 60 Hz field only.
                        if (Convert.ToDouble(edt_CountryUnderFreq.Text) >= 57 && Convert.ToDouble(edt_CountryUnderFreq.Text) <= 59.9 && (edt_CountryUnderFreq.Text.Length <= 4))
                        {
                            int data = Convert.ToInt32(Convert.ToDouble(edt_CountryUnderFreq.Text) * 10);
                            _CountryData[0]._CountryWriteUnderFreq60Hz[0] = Convert.ToByte(data / 256);
                            _CountryData[0]._CountryWriteUnderFreq60Hz[1] = Convert.ToByte(data % 256);
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    catch (Exception e)
                    {
                        result = false;
                    }
                    break;
                case Country.CNS_277CV:
                    setUF(new byte[] { 2, 78, 1, 234 }); //590,490
                    result = true;
                    break;
                case Country.CNS02:
                case Country.CNS_277_02:
                case Country.CNS03:
                case Country.CNS_277_03:
                case Country.CNS_230_03:
                case Country.CNS_288_03:
                    setUF(new byte[] { 2, 68, 1, 214 }); //580,470
                    result = true;
                    break;
            }
            return result;
        }


        /**
        * 地區功能
        * 設定低頻
        */
        void setUF(byte[] data)
        {
            // The first pair goes to the 60 Hz limit and the second to the 50 Hz limit.
            _CountryData[0]._CountryWriteUnderFreq60Hz[0] = data[0];
            _CountryData[0]._CountryWriteUnderFreq60Hz[1] = data[1];
            _CountryData[0]._CountryWriteUnderFreq50Hz[0] = data[2];
            _CountryData[0]._CountryWriteUnderFreq50Hz[1] = data[3];
        }

        /**
        * 地區功能
        * 載入地區設定 - 過電壓延遲時間
        */
        private Boolean countryOVDT(Country country)
        {
            // The Customer path multiplies the field value by 60, so the presets {0, 6} and {0,
            // 60} match the 0.1 and 1.0 trip times listed in countryEdtValue.
            Boolean result = false;
            switch (country)
            {
                case Country.Taiwan01:
                case Country.OffshoreIslands01:
                case Country.Taiwan_277V_01:
                case Country.OffshoreIslands_277V_01:
                    setOVDT(new byte[] { 0, 6, 0, 214 });
                    result = true;
                    break;
                case Country.CNS01:
                case Country.CNS02:
                case Country.CNS_277_01CV:
                case Country.CNS_277_02:
                case Country.CNS03:
                case Country.CNS_277_03:
                case Country.CNS_230_03:
                case Country.CNS_288_03:
                    setOVDT(new byte[] { 0, 60, 0, 60 }); //1sec
                    result = true;
                    break;
                case Country.Customer:
                    try
                    {
                        // Customer: 0 to 2 in the field, times 60; 0.5 gives 30, stored as {0,
                        // 30}. A result of 0 is stored as 1, so zero is never written, and only L1
                        // is set.
                        if (Convert.ToDouble(edt_CountryOverVoltTripTime.Text) >= 0.0 && Convert.ToDouble(edt_CountryOverVoltTripTime.Text) <= 2)
                        {
                            int data = Convert.ToInt32(Convert.ToDouble(edt_CountryOverVoltTripTime.Text) * 60);
                            if (data > 0)
                            {
                                _CountryData[0]._CountryWriteOverVoltL1DT[0] = Convert.ToByte(data / 256);
                                _CountryData[0]._CountryWriteOverVoltL1DT[1] = Convert.ToByte(data % 256);
                            }
                            else
                            {
                                _CountryData[0]._CountryWriteOverVoltL1DT[0] = 0;
                                _CountryData[0]._CountryWriteOverVoltL1DT[1] = 1;
                            }
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    catch (Exception e)
                    {
                        result = false;
                    }
                    break;
                case Country.CNS_277CV:
                    setOVDT(new byte[] { 0, 60, 0, 1 });
                    result = true;
                    break;
            }
            return result;
        }


        /**
        * 地區功能
        * 設定過電壓延遲時間
        */
        void setOVDT(byte[] data)
        {
            // Splits the four bytes into the L1 and L2 over-voltage trip times, high byte first.
            _CountryData[0]._CountryWriteOverVoltL1DT[0] = data[0];
            _CountryData[0]._CountryWriteOverVoltL1DT[1] = data[1];
            _CountryData[0]._CountryWriteOverVoltL2DT[0] = data[2];
            _CountryData[0]._CountryWriteOverVoltL2DT[1] = data[3];
        }


        /**
        * 地區功能
        * 載入地區設定 - 晚電壓延遲時間
        */
        private Boolean countryUVDT(Country country)
        {
            // Taiwan01 and Taiwan_277V_01 use 6 for both lines; the other presets, Customer aside,
            // use 60.
            Boolean result = false;
            switch (country)
            {
                case Country.Taiwan01:
                case Country.Taiwan_277V_01:
                    setUVDT(new byte[] { 0, 6, 0, 6 }); //0.1sec
                    result = true;
                    break;
                case Country.OffshoreIslands01:
                case Country.CNS01:
                case Country.CNS02:
                case Country.OffshoreIslands_277V_01:
                case Country.CNS_277_01CV:
                case Country.CNS_277_02:
                case Country.CNS03:
                case Country.CNS_277_03:
                case Country.CNS_230_03:
                case Country.CNS_288_03:
                    setUVDT(new byte[] { 0, 60, 0, 60 }); //1sec
                    result = true;
                    break;
                case Country.Customer:
                    try
                    {
                        // Same rules as the over-voltage trip time: 0 to 2, times 60, a zero
                        // result raised to 1, L1 only.
                        if (Convert.ToDouble(edt_CountryUnderVoltTripTime.Text) >= 0 && Convert.ToDouble(edt_CountryUnderVoltTripTime.Text) <= 2)
                        {
                            int data = Convert.ToInt32(Convert.ToDouble(edt_CountryUnderVoltTripTime.Text) * 60);
                            if (data > 0)
                            {
                                _CountryData[0]._CountryWriteUnderVoltL1DT[0] = Convert.ToByte(data / 256);
                                _CountryData[0]._CountryWriteUnderVoltL1DT[1] = Convert.ToByte(data % 256);
                            }
                            else
                            {
                                _CountryData[0]._CountryWriteUnderVoltL1DT[0] = 0;
                                _CountryData[0]._CountryWriteUnderVoltL1DT[1] = 1;
                            }
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    catch (Exception e)
                    {
                        result = false;
                    }
                    break;
                case Country.CNS_277CV:
                    setUVDT(new byte[] { 0, 60, 0, 3 });
                    result = true;
                    break;
            }
            return result;
        }


        /**
        * 地區功能
        * 設定晚電壓延遲時間
        */
        void setUVDT(byte[] data)
        {
            // Splits the four bytes into the L1 and L2 under-voltage trip times, high byte first.
            _CountryData[0]._CountryWriteUnderVoltL1DT[0] = data[0];
            _CountryData[0]._CountryWriteUnderVoltL1DT[1] = data[1];
            _CountryData[0]._CountryWriteUnderVoltL2DT[0] = data[2];
            _CountryData[0]._CountryWriteUnderVoltL2DT[1] = data[3];
        }


        /**
        * 地區功能
        * 載入地區設定 - 過頻率延遲時間
        */
        private Boolean countryOFDT(Country country)
        {
            // A single two-byte value with no L1 and L2 split; every preset uses 6.
            Boolean result = false;
            switch (country)
            {
                case Country.Taiwan01:
                case Country.OffshoreIslands01:
                case Country.CNS01:
                case Country.CNS02:
                case Country.CNS_277CV:
                case Country.Taiwan_277V_01:
                case Country.OffshoreIslands_277V_01:
                case Country.CNS_277_01CV:
                case Country.CNS_277_02:
                case Country.CNS03:
                case Country.CNS_277_03:
                case Country.CNS_230_03:
                case Country.CNS_288_03:
                    setOFDT(new byte[] { 0, 6 });
                    result = true;
                    break;
                case Country.Customer:
                    try
                    {
                        // Customer: 0 to 2, times 60; 1.5 gives 90, stored as {0, 90}, and a zero
                        // result is stored as {0, 1}.
                        if (Convert.ToDouble(edt_CountryOverFreqTripTime.Text) >= 0.0 && Convert.ToDouble(edt_CountryOverFreqTripTime.Text) <= 2)
                        {
                            int data = Convert.ToInt32(Convert.ToDouble(edt_CountryOverFreqTripTime.Text) * 60);
                            if (data > 0)
                            {
                                setOFDT(new byte[] { Convert.ToByte(data / 256), Convert.ToByte(data % 256) });
                            }
                            else
                            {
                                setOFDT(new byte[] { 0, 1 });
                            }
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    catch (Exception e)
                    {
                        result = false;
                    }
                    break;
            }
            return result;
        }


        /**
        * 地區功能
        * 設定過頻率延遲時間
        */
        void setOFDT(byte[] data)
        {
            _CountryData[0]._CountryWriteOverFreqDT[0] = data[0];
            _CountryData[0]._CountryWriteOverFreqDT[1] = data[1];
        }


        /**
        * 地區功能
        * 載入地區設定 - 晚頻率延遲時間
        */
        private Boolean countryUFDT(Country country)
        {
            // Works like countryOFDT, for the under-frequency trip time.
            Boolean result = false;
            switch (country)
            {
                case Country.Taiwan01:
                case Country.OffshoreIslands01:
                case Country.CNS01:
                case Country.CNS02:
                case Country.CNS_277CV:
                case Country.Taiwan_277V_01:
                case Country.OffshoreIslands_277V_01:
                case Country.CNS_277_01CV:
                case Country.CNS_277_02:
                case Country.CNS03:
                case Country.CNS_277_03:
                case Country.CNS_230_03:
                case Country.CNS_288_03:
                    setUFDT(new byte[] { 0, 6 });
                    result = true;
                    break;
                case Country.Customer:
                    try
                    {
                        // Same range, scale and zero handling as the over-frequency trip time.
                        if (Convert.ToDouble(edt_CountryUnderFreqTripTime.Text) >= 0.0 && Convert.ToDouble(edt_CountryUnderFreqTripTime.Text) <= 2)
                        {
                            int data = Convert.ToInt32(Convert.ToDouble(edt_CountryUnderFreqTripTime.Text) * 60);
                            if (data > 0)
                            {
                                setUFDT(new byte[] { Convert.ToByte(data / 256), Convert.ToByte(data % 256) });
                            }
                            else
                            {
                                setUFDT(new byte[] { 0, 1 });
                            }
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    catch (Exception e)
                    {
                        result = false;
                    }
                    break;
            }
            return result;
        }


        /**
        * 地區功能
        * 設定晚頻率延遲時間
        */
        void setUFDT(byte[] data)
        {
            _CountryData[0]._CountryWriteUnderFreqDT[0] = data[0];
            _CountryData[0]._CountryWriteUnderFreqDT[1] = data[1];
        }

        /**
        * 地區功能
        * 載入地區設定 - 重試時間
        */
        private Boolean countryRetryTime(Country country)
        {
            // Retry time is a plain whole number with no scaling.
            Boolean result = false;
            switch (country)
            {
                case Country.Taiwan01:
                case Country.OffshoreIslands01:
                case Country.CNS01:
                case Country.CNS02:
                case Country.CNS_277CV:
                case Country.Taiwan_277V_01:
                case Country.OffshoreIslands_277V_01:
                case Country.CNS_277_01CV:
                case Country.CNS_277_02:
                case Country.CNS03:
                case Country.CNS_277_03:
                case Country.CNS_230_03:
                case Country.CNS_288_03:
                    // Presets write the same {0, 6} under-frequency trip time that countryUFDT has
                    // already set, then retry time 300 as {1, 44}, matching the 300 in
                    // countryEdtValue.
                    setUFDT(new byte[] { 0, 6 });
                    setRT(new byte[] { 1, 44 });
                    result = true;
                    break;
                case Country.Customer:
                    try
                    {
                        // Customer: a whole number from 0 to 600; 600 is stored as {2, 88}. Unlike
                        // the trip times, 0 stays 0 through the zero-filled new byte[2].
                        if (Convert.ToInt32(edt_CountryRetryTime.Text) >= 0 && Convert.ToInt32(edt_CountryRetryTime.Text) <= 600)
                        {
                            int data = Convert.ToInt32(edt_CountryRetryTime.Text);
                            if (data > 0)
                            {
                                setRT(new byte[] { Convert.ToByte(data / 256), Convert.ToByte(data % 256) });
                            }
                            else
                            {
                                setRT(new byte[2]);
                            }
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    catch (Exception e)
                    {
                        result = false;
                    }
                    break;
            }
            return result;
        }

        /**
        * 地區功能
        * 設定重試時間
        */
        void setRT(byte[] data)
        {
            // High byte first, the same split used by every setter in this class.
            _CountryData[0]._CountryWriteRetryTime[0] = data[0];
            _CountryData[0]._CountryWriteRetryTime[1] = data[1];
        }



        private void initCountryData()
        {
            // Replaces the shared list's contents with one blank entry: empty read strings, class
            // "0", Vpset 0 and a zeroed two-byte array for each write field, the shape every
            // setter here indexes as [0] and [1].
            _CountryData.Clear();
            _CountryData.Add(new CountrySettingData()
            {
                _CountryCountryCode = new Byte[2],

                _CountryReadID = "",
                _CountryReadOverVoltL1 = "",
                _CountryReadOverVoltL2 = "",
                _CountryReadOverVoltL1DT = "",
                _CountryReadOverVoltL2DT = "",
                _CountryReadUnderVoltL1 = "",
                _CountryReadUnderVoltL2 = "",
                _CountryReadUnderVoltL1DT = "",
                _CountryReadUnderVoltL2DT = "",
                _CountryReadOverFreq50Hz = "",
                _CountryReadOverFreq60Hz = "",
                _CountryReadUnderFreq50Hz = "",
                _CountryReadUnderFreq60Hz = "",
                _CountryReadOverFreqDT = "",
                _CountryReadUnderFreqDT = "",
                _CountryReadRetryTime = "",
                _CountryC09F = "0",
                _CountryReadeVpset=0,

                _CountryWriteID = new Byte[2],
                _CountryWriteC09F=new byte[2],
                _CountryWriteOverVoltL1 = new Byte[2],
                _CountryWriteOverVoltL2 = new Byte[2],
                _CountryWriteOverVoltL1DT = new Byte[2],
                _CountryWriteOverVoltL2DT = new Byte[2],
                _CountryWriteUnderVoltL1 = new Byte[2],
                _CountryWriteUnderVoltL2 = new Byte[2],
                _CountryWriteUnderVoltL1DT = new Byte[2],
                _CountryWriteUnderVoltL2DT = new Byte[2],
                _CountryWriteOverFreq50Hz = new Byte[2],
                _CountryWriteOverFreq60Hz = new Byte[2],
                _CountryWriteUnderFreq50Hz = new Byte[2],
                _CountryWriteUnderFreq60Hz = new Byte[2],
                _CountryWriteOverFreqDT = new Byte[2],
                _CountryWriteUnderFreqDT = new Byte[2],
                _CountryWriteRetryTime = new Byte[2],
                _CountryWriteVpset = new Byte[2]

            });
        }


    }
}
