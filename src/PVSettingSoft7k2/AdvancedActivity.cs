/*
 * Provides an Android screen that reads a device's advanced settings over the Bluetooth link and
 * writes them back, for two machine types whose layouts and limits differ. Reading and writing are
 * both handshakes. A button sets a command value on SendAndReadThread and raises a static flag,
 * and a delayed handler callback later checks whether the flag was cleared. On a successful read,
 * the callback copies between the single AdvSettingData entry in _AdvData and the widgets. Toggle
 * and radio buttons each keep one 0/1 field per setting; the write path packs these into two
 * bit-select bytes and the read path unpacks them again. Writing is refused until one read has
 * succeeded, and a 500 ms timer blinks the read button until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using BleConnectScanBarCode.Appdomain;
using PVSettingSoft7k2.Function;
using PVSettingSoft7k2.Model;
using SolarSettingTools_2.Function;
using static SolarSettingTools_2.Function.SendAndReadThread;

namespace PVSettingSoft7k2
{
    /// <summary>
    /// Portrait, full-screen activity. Its state is rebuilt in OnCreate through findViews, and
    /// OnPause always finishes it, so no state survives leaving the screen.
    /// </summary>
    [Activity(Label = "AdvancedActivity", Theme = "@android:style/Theme.Black.NoTitleBar.Fullscreen", ScreenOrientation = Android.Content.PM.ScreenOrientation.UserPortrait)]
    public class AdvancedActivity : Activity
    {
        /// <summary>
        /// Main-thread handler. The timer thread posts its UI work through it, and the delayed read
        /// and write checks run on it. OnPause removes everything still queued.
        /// </summary>
        Handler _AdvHandler;
        /// <summary>
        /// Static reference to the live activity. It is set in OnCreate and nulled in OnPause, so
        /// it is null whenever this screen is not showing.
        /// </summary>
        public static Context contextAdv;
        /// <summary>
        /// One dialog is reused for reading and writing. It is made non-cancelable, so it stays up
        /// until a delayed check or a failed validation dismisses it.
        /// </summary>
        ProgressDialog _AdvProgressDialog;

        /// <summary>
        /// Set true when a read request is issued. A false value when the 8-second check runs
        /// counts as a completed read. Being public static lets code outside this activity clear
        /// it.
        /// </summary>
        public static bool _AdvReadFlag = false;
        /// <summary>
        /// Set true when a validated write is issued. If it is still true when the delayed check
        /// runs, no completion was seen and the write is reported as failed.
        /// </summary>
        public static bool _AdvWriteFlag = false;
        /// <summary>
        /// After initAdvData this holds one AdvSettingData entry. Every read and write here goes
        /// through index 0, so the list must not be empty while the screen is open.
        /// </summary>
        public static List<AdvSettingData> _AdvData = new List<AdvSettingData>();

        Button btn_Back;
        RadioButton rbg_AdvAB0, rbg_AdvAB1;
        Button btn_AdvModbusFormat, btn_AdvInputResisSensitivity, btn_AdvLowPassFilter, btn_AdvCurrentGain;
        Button btn_AdvIsland, btn_AdvInputResDetect, btn_AdvOutputLeakageCurrentDetect, btn_AdvEPO, btn_AdvOutputLeakageCurrentDetectMethod, btn_AdvInputResDetectMethod;
        Button btn_AdvInputShadowMethod, btn_AdvSettingRead, btn_AdvSettingWrite;
        /// <summary>
        /// Input for the kW limit in kilowatts with at most one decimal place; it is scaled by ten
        /// when written.
        /// </summary>
        EditText edt_AdvKWLimit;
        Button btn_AdvOVR;
        /// <summary>
        /// Free-text inputs for energy, names, machine number, K2 and scan interval; each is
        /// range-checked only when writing.
        /// </summary>
        EditText edt_AdvKWH, edt_AdvCompeny, edt_AdvModel, edt_AdvMachNum, edt_AdvVpset, edt_K2, edt_ScanBetween;
        /// <summary>
        /// Check-mark labels for the first bit-select byte. txt_B1bitN mirrors bit 7−N, so
        /// txt_B1bit1 shows bit 6 and txt_B1bit7 shows bit 0, while txt_AdvByte1Num0 describes bit
        /// 7 as text.
        /// </summary>
        TextView txt_AdvByte1Num0, txt_B1bit1, txt_B1bit2, txt_B1bit3, txt_B1bit4, txt_B1bit5, txt_B1bit6, txt_B1bit7;
        /// <summary>
        /// Labels for the second byte are numbered the other way: txt_B2bitN mirrors bit N, and
        /// only bits 0 to 3 are ever updated.
        /// </summary>
        TextView txt_B2bit0, txt_B2bit1, txt_B2bit2, txt_B2bit3, txt_B2bit4, txt_B2bit5, txt_B2bit6, txt_B2bit7;
        TextView txt_shadow;//20220620

        /// <summary>
        /// Five fixed entries whose positions 0 to 4 index the vpsetValue tables.
        /// </summary>
        Spinner sp_Vpset;

        /// <summary>
        /// Public static two-byte buffers that initAdvData reallocates; nothing else in this class
        /// reads them.
        /// </summary>
        public static byte[] _BitSelect1Tmp;
        public static byte[] _BitSelect2Tmp;
        /// <summary>
        /// One 0/1 value per setting, flipped by the buttons and overwritten by a read. The write
        /// path multiplies each by its bit weight, so these must stay 0 or 1.
        /// </summary>
        private int iAdvABSeriesInputMode = 0, iAdvModbusFormat = 0, iAdvInputResisSensitivity = 0, iAdvLowPassFilter = 0, iAdvCurrentGain = 0;
        private int iAdvIsland = 0, iAdvInputResDetect = 0, iAdvOutputLeakageCurrentDetect = 0, iAdvEPO = 0;
        /// <summary>
        /// iAdvOVR is not packed into a bit-select byte; it is written as its own two-byte value.
        /// </summary>
        private int iAdvOutputLeakageCurrentDetectMethod = 0, iAdvInputResDetectMethod = 0, iAdvOVR = 0;
        private int iAdvShadow = 0;//20220620
        /// <summary>
        /// Becomes true only after a successful read. It gates writing and stops the blinking
        /// timer.
        /// </summary>
        private bool firstRead = false;
        /// <summary>
        /// Numeric form of the last read _readC09F, starting at 0. It picks which table a spinner
        /// position indexes: 0 or 5 the 220 table, 1 or 2 the 277 table, 3 the 230 table, 4 the 288
        /// table. Any other value leaves Vpset_Value untouched.
        /// </summary>
        private int _C09F;

        /// <summary>
        /// Shared timer state. CheckStatus receives it as its state argument, and OnPause disposes
        /// the timer through it.
        /// </summary>
        private TimerExampleState mts = new TimerExampleState();
        /// <summary>
        /// Machine number from the last successful read. It is compared with the field after a
        /// completed write.
        /// </summary>
        private string nowMachine_series = "";
        /// <summary>
        /// Each table has five Vpset values, one per spinner entry, so a spinner position is a
        /// direct index. The chosen number is written to the device unchanged.
        /// </summary>
        private int[] vpsetValue220 = new int[] { 231, 233, 235, 238, 240 };
        private int[] vpsetValue277 = new int[] { 291, 294, 296, 299, 302 };
        private int[] vpsetValue230 = new int[] { 242, 244, 246, 248, 251 };
        private int[] vpsetValue288 = new int[] { 302, 305, 308, 311, 314 };
        /// <summary>
        /// The value actually written as Vpset. It starts at 0 and changes only through the spinner
        /// handler or a read.
        /// </summary>
        private int Vpset_Value;

        /// <summary>
        /// Static resources used for every label and toast string. It is set in OnCreate before any
        /// handler can run.
        /// </summary>
        static Android.Content.Res.Resources _Advres;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // contextAdv and _Advres are assigned before findViews, which starts the timer and
            // wires the handlers that look up strings through _Advres.
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AdvancedActivity);
            contextAdv = this;
            _AdvHandler = new Handler();
            _Advres = contextAdv.Resources;
            findViews();
        }

        protected override void OnPause()
        {
            // Any loss of focus ends the screen. Clearing both flags means a later screen starts
            // without a pending handshake.
            base.OnPause();
            _AdvReadFlag = false;
            _AdvWriteFlag = false;
            contextAdv = null;
            // The null-conditional covers the case where CheckStatus has already disposed the
            // timer and cleared mts.tmr.
            mts.tmr?.Dispose();
            // Dropping all queued callbacks cancels any pending 7, 8 or 10-second check, so none
            // of them runs against a finished activity.
            _AdvHandler.RemoveCallbacksAndMessages(null);
            Finish();
        }

        /// <summary>
        /// Binds every widget, wires its handler and starts the blink timer, then creates the
        /// dialog and resets _AdvData. It is called once from OnCreate.
        /// </summary>
        private void findViews()
        {
            //20220620
            LinearLayout ly_AdvKWLimit = FindViewById<LinearLayout>(Resource.Id.ly_AdvKWLimit);
            // The kW limit row is hidden for every machine type. edt_AdvKWLimit still receives
            // read values and is validated on write.
            ly_AdvKWLimit.Visibility = ViewStates.Gone;

            List<spinnerAdapter> vpsetOptions = new List<spinnerAdapter>();
            vpsetOptions.Add(new spinnerAdapter("1.05"));
            vpsetOptions.Add(new spinnerAdapter("1.06"));
            vpsetOptions.Add(new spinnerAdapter("1.07"));
            vpsetOptions.Add(new spinnerAdapter("1.08"));
            vpsetOptions.Add(new spinnerAdapter("1.09"));
            MySpinnerAdapter vpsetAdapter = new MySpinnerAdapter(this, vpsetOptions);
            sp_Vpset = FindViewById<Spinner>(Resource.Id.sp_AdvVpset);
            sp_Vpset.Adapter = vpsetAdapter;
            // Selecting an entry recomputes Vpset_Value from the table that the current _C09F
            // selects.
            sp_Vpset.ItemSelected += Sp_Vpset_ItemSelected;

            edt_AdvKWLimit = FindViewById<EditText>(Resource.Id.edt_AdvKWLimit);
            // Trims input to one decimal place, matching the tenfold scaling used on write.
            edt_AdvKWLimit.AfterTextChanged += Edt_AdvKWLimit_AfterTextChanged;

            //20211102
            if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
            {
                // 7k200 units have no scan-interval setting, so the row is hidden; the write path
                // validates that field only for 55k.
                LinearLayout ly_AdvScanBetween = FindViewById<LinearLayout>(Resource.Id.ly_AdvScanBetween);
                ly_AdvScanBetween.Visibility = ViewStates.Gone;
            }
            else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
            {
                LinearLayout ly_AdvScanBetween = FindViewById<LinearLayout>(Resource.Id.ly_AdvScanBetween);
                // 55k units recolor the scan-interval, leakage-method and K2 rows and enable the
                // kW limit field.
                ly_AdvScanBetween.SetBackgroundResource(Android.Resource.Color.HoloBlueDark);
                LinearLayout ly_AdvOutputLeakageCurrentDetectMethod = FindViewById<LinearLayout>(Resource.Id.ly_AdvOutputLeakageCurrentDetectMethod);
                ly_AdvOutputLeakageCurrentDetectMethod.SetBackgroundResource(Android.Resource.Color.HoloGreenDark);
                LinearLayout ly_AdvK2 = FindViewById<LinearLayout>(Resource.Id.ly_AdvK2);
                ly_AdvK2.SetBackgroundResource(Android.Resource.Color.HoloBlueDark);
                edt_AdvKWLimit.Enabled = true;
            }//

            // The timer fires at once and then every 500 ms on a thread-pool thread. CheckStatus
            // posts its UI work through _AdvHandler and disposes the timer itself once firstRead
            // is set. The timer is kept in mts so OnPause can also dispose it.
            TimerCallback tcb = this.CheckStatus;
            System.Threading.Timer stateTimer = new System.Threading.Timer(tcb, mts, 0, 500);
            mts.tmr = stateTimer;
            

            btn_Back = FindViewById<Button>(Resource.Id.btn_AdvBack);
            // Back goes through OnPause, which clears the shared state and finishes the activity.
            btn_Back.Click += (e, i) => { OnPause(); };
            
            // The radio pair drives bit 7 of the first byte: 0 for single-input mode, 1 for series
            // mode.
            rbg_AdvAB0 = FindViewById<RadioButton>(Resource.Id.rbg_AdvAB0);
            rbg_AdvAB1 = FindViewById<RadioButton>(Resource.Id.rbg_AdvAB1);
            btn_AdvModbusFormat = FindViewById<Button>(Resource.Id.btn_AdvModbusFormat);
            
            btn_AdvInputResisSensitivity = FindViewById<Button>(Resource.Id.btn_AdvInputResisSensitivity);
            btn_AdvLowPassFilter = FindViewById<Button>(Resource.Id.btn_AdvLowPassFilter);
            btn_AdvCurrentGain = FindViewById<Button>(Resource.Id.btn_AdvCurrentGain);
            
            btn_AdvIsland = FindViewById<Button>(Resource.Id.btn_AdvIsland);
            btn_AdvInputResDetect = FindViewById<Button>(Resource.Id.btn_AdvInputResDetect);
            btn_AdvOutputLeakageCurrentDetect = FindViewById<Button>(Resource.Id.btn_AdvOutputLeakageCurrentDetect);
            btn_AdvEPO = FindViewById<Button>(Resource.Id.btn_AdvEPO);

            btn_AdvOutputLeakageCurrentDetectMethod = FindViewById<Button>(Resource.Id.btn_AdvOutputLeakageCurrentDetectMethod);
            btn_AdvInputResDetectMethod = FindViewById<Button>(Resource.Id.btn_AdvInputResDetectMethod);
            // The shadow label and button (bit 3 of the second byte) are shown only on 55k units.
            txt_shadow = FindViewById<TextView>(Resource.Id.txt_AdvShadow);
            btn_AdvInputShadowMethod = FindViewById<Button>(Resource.Id.btn_AdvInputShadowMethod);
            edt_ScanBetween = FindViewById<EditText>(Resource.Id.edt_AdvScanBetween);

            //20220620
            if (GattCallBackClass.Machine_Type== GattCallBackClass.machType._55k)
            {
                btn_AdvInputShadowMethod.Visibility = ViewStates.Visible;
                txt_shadow.Visibility = ViewStates.Visible;
            }
            else
            {
                // On other types, the write path copies bit 3 from the last read value instead of
                // using iAdvShadow.
                btn_AdvInputShadowMethod.Visibility = ViewStates.Gone;
                txt_shadow.Visibility = ViewStates.Gone;
            }
                

            // Read and write buttons start the two handshakes. Write is refused until read has
            // succeeded once.
            btn_AdvSettingRead = FindViewById<Button>(Resource.Id.btn_AdvSettingRead);
            btn_AdvSettingWrite = FindViewById<Button>(Resource.Id.btn_AdvSettingWrite);

            btn_AdvOVR = FindViewById<Button>(Resource.Id.btn_AdvOVR);
            edt_AdvKWH = FindViewById<EditText>(Resource.Id.edt_AdvKWH);
            edt_AdvCompeny = FindViewById<EditText>(Resource.Id.edt_AdvCompeny);
            edt_AdvModel = FindViewById<EditText>(Resource.Id.edt_AdvModel);
            edt_AdvMachNum = FindViewById<EditText>(Resource.Id.edt_AdvMachNum);
            edt_AdvVpset = FindViewById<EditText>(Resource.Id.edt_AdvVpset);
            edt_K2 = FindViewById<EditText>(Resource.Id.edt_AdvK2);
            txt_AdvByte1Num0 = FindViewById<TextView>(Resource.Id.txt_AdvByte1Num0);
            txt_B1bit1 = FindViewById<TextView>(Resource.Id.txt_AdvByte1Bit1);
            txt_B1bit2 = FindViewById<TextView>(Resource.Id.txt_AdvByte1Bit2);
            txt_B1bit3 = FindViewById<TextView>(Resource.Id.txt_AdvByte1Bit3);
            txt_B1bit4 = FindViewById<TextView>(Resource.Id.txt_AdvByte1Bit4);
            txt_B1bit5 = FindViewById<TextView>(Resource.Id.txt_AdvByte1Bit5);
            txt_B1bit6 = FindViewById<TextView>(Resource.Id.txt_AdvByte1Bit6);
            txt_B1bit7 = FindViewById<TextView>(Resource.Id.txt_AdvByte1Bit7);

            txt_B2bit0 = FindViewById<TextView>(Resource.Id.txt_AdvByte2Bit0);
            txt_B2bit1 = FindViewById<TextView>(Resource.Id.txt_AdvByte2Bit1);
            txt_B2bit2 = FindViewById<TextView>(Resource.Id.txt_AdvByte2Bit2);
            txt_B2bit3 = FindViewById<TextView>(Resource.Id.txt_AdvByte2Bit3);
            txt_B2bit4 = FindViewById<TextView>(Resource.Id.txt_AdvByte2Bit4);
            txt_B2bit5 = FindViewById<TextView>(Resource.Id.txt_AdvByte2Bit5);
            txt_B2bit6 = FindViewById<TextView>(Resource.Id.txt_AdvByte2Bit6);
            txt_B2bit7 = FindViewById<TextView>(Resource.Id.txt_AdvByte2Bit7);

            rbg_AdvAB0.Click += (e, i) =>
            {
                iAdvABSeriesInputMode = 0;
                // Only the mode label changes here; nothing is sent until write is pressed.
                txt_AdvByte1Num0.Text = _Advres.GetString(Resource.String.AdvByte1) + _Advres.GetString(Resource.String.AdvSingleMode);
            };

            rbg_AdvAB1.Click += (e, i) =>
            {
                iAdvABSeriesInputMode = 1;
                txt_AdvByte1Num0.Text = _Advres.GetString(Resource.String.AdvByte1) + _Advres.GetString(Resource.String.AdvSeriesMode);
            };
            
            // Each toggle below flips its 0/1 field, relabels its button, and sets or clears its
            // check mark. Its bit reaches the device only on the next write.
            btn_AdvModbusFormat.Click += (e, i) =>
            {
                if (iAdvModbusFormat == 1)
                {
                    iAdvModbusFormat = 0;
                    btn_AdvModbusFormat.Text = _Advres.GetString(Resource.String.AdvModbusFormatDisable);
                    txt_B1bit1.Text = "";
                   
                }
                else
                {
                    iAdvModbusFormat = 1;
                    btn_AdvModbusFormat.Text = _Advres.GetString(Resource.String.AdvModbusFormatEnable);
                    txt_B1bit1.Text = "√";
                }
            };
            
            // Bit 5 of the first byte. Value 1 shows the 30K label and value 0 the 50K label.
            btn_AdvInputResisSensitivity.Click += (e, i) =>
            {
                if (iAdvInputResisSensitivity == 1)
                {
                    iAdvInputResisSensitivity = 0;
                    btn_AdvInputResisSensitivity.Text = _Advres.GetString(Resource.String.AdvInputResisSensitivity50K);
                    txt_B1bit2.Text = "";
                }
                else
                {
                    iAdvInputResisSensitivity = 1;
                    btn_AdvInputResisSensitivity.Text = _Advres.GetString(Resource.String.AdvInputResisSensitivity30K);
                    txt_B1bit2.Text = "√";
                }
            };
            // Bit 4 of the first byte.
            btn_AdvLowPassFilter.Click += (e, i) =>
            {
                if (iAdvLowPassFilter == 1)
                {
                    iAdvLowPassFilter = 0;
                    btn_AdvLowPassFilter.Text = _Advres.GetString(Resource.String.AdvLowPassFilterDisable);
                    txt_B1bit3.Text = "";
                }
                else
                {
                    iAdvLowPassFilter = 1;
                    btn_AdvLowPassFilter.Text = _Advres.GetString(Resource.String.AdvLowPassFilterEnable);
                    txt_B1bit3.Text = "√";
                }
            };
            // Bit 3 of the first byte. Value 1 shows the 100 label, value 0 the 75 label.
            btn_AdvCurrentGain.Click += (e, i) =>
            {
                if (iAdvCurrentGain == 1)
                {
                    iAdvCurrentGain = 0;
                    btn_AdvCurrentGain.Text = _Advres.GetString(Resource.String.AdvCurrentGain75);
                    txt_B1bit4.Text = "";
                }
                else
                {
                    iAdvCurrentGain = 1;
                    btn_AdvCurrentGain.Text = _Advres.GetString(Resource.String.AdvCurrentGain100);
                    txt_B1bit4.Text = "√";
                }
            };
            // Bit 2 of the first byte.
            btn_AdvIsland.Click += (e, i) =>
            {
                if (iAdvIsland == 1)
                {
                    iAdvIsland = 0;
                    btn_AdvIsland.Text = _Advres.GetString(Resource.String.AdvCurrentGain75);
                    txt_B1bit5.Text = "";
                }
                else
                {
                    iAdvIsland = 1;
                    btn_AdvIsland.Text = _Advres.GetString(Resource.String.AdvIsland100);
                    txt_B1bit5.Text = "√";
                }
            };
            // Bit 1 of the first byte.
            btn_AdvInputResDetect.Click += (e, i) =>
            {
                if (iAdvInputResDetect == 1)
                {
                    iAdvInputResDetect = 0;
                    btn_AdvInputResDetect.Text = _Advres.GetString(Resource.String.AdvLowPassFilterDisable);
                    txt_B1bit6.Text = "";
                }
                else
                {
                    iAdvInputResDetect = 1;
                    btn_AdvInputResDetect.Text = _Advres.GetString(Resource.String.AdvLowPassFilterEnable);
                    txt_B1bit6.Text = "√";
                }
            };
            // Bit 0 of the first byte.
            btn_AdvOutputLeakageCurrentDetect.Click += (e, i) =>
            {
                if (iAdvOutputLeakageCurrentDetect == 1)
                {
                    iAdvOutputLeakageCurrentDetect = 0;
                    btn_AdvOutputLeakageCurrentDetect.Text = _Advres.GetString(Resource.String.AdvLowPassFilterDisable);
                    txt_B1bit7.Text = "";
                }
                else
                {
                    iAdvOutputLeakageCurrentDetect = 1;
                    btn_AdvOutputLeakageCurrentDetect.Text = _Advres.GetString(Resource.String.AdvLowPassFilterEnable);
                    txt_B1bit7.Text = "√";
                }
            };
            // EPO labels run the other way: value 1 shows the Disable string and value 0 the
            // Enable string, and the read path uses the same mapping. It is bit 0 of the second
            // byte.
            btn_AdvEPO.Click += (e, i) =>
            {
                if (iAdvEPO == 1)
                {
                    iAdvEPO = 0;
                    btn_AdvEPO.Text = _Advres.GetString(Resource.String.AdvEPOEnable);
                    txt_B2bit0.Text = "";
                }
                else
                {
                    iAdvEPO = 1;
                    btn_AdvEPO.Text = _Advres.GetString(Resource.String.AdvEPODisable);
                    txt_B2bit0.Text = "√";
                }
            };
            // Bit 1 of the second byte. Value 0 shows method type 1, value 1 method type 2.
            btn_AdvOutputLeakageCurrentDetectMethod.Click += (e, i) =>
            {
                if (iAdvOutputLeakageCurrentDetectMethod == 1)
                {
                    iAdvOutputLeakageCurrentDetectMethod = 0;
                    btn_AdvOutputLeakageCurrentDetectMethod.Text = _Advres.GetString(Resource.String.AdvMethodType1);
                    txt_B2bit1.Text = "";
                }
                else
                {
                    iAdvOutputLeakageCurrentDetectMethod = 1;
                    btn_AdvOutputLeakageCurrentDetectMethod.Text = _Advres.GetString(Resource.String.AdvMethodType2);
                    txt_B2bit1.Text = "√";
                }
            };
            // Bit 2 of the second byte, with the same method-type labels.
            btn_AdvInputResDetectMethod.Click += (e, i) =>
            {
                if (iAdvInputResDetectMethod == 1)
                {
                    iAdvInputResDetectMethod = 0;
                    btn_AdvInputResDetectMethod.Text = _Advres.GetString(Resource.String.AdvMethodType1);
                    txt_B2bit2.Text = "";
                }
                else
                {
                    iAdvInputResDetectMethod = 1;
                    btn_AdvInputResDetectMethod.Text = _Advres.GetString(Resource.String.AdvMethodType2);
                    txt_B2bit2.Text = "√";
                }
            };
            // OVR has no check-mark label. It is sent as the separate value 0x0000 or 0x0001.
            btn_AdvOVR.Click += (e, i) =>
            {
                if (iAdvOVR == 1)
                {
                    iAdvOVR = 0;
                    btn_AdvOVR.Text = _Advres.GetString(Resource.String.AdvLowPassFilterDisable);
                    
                }
                else
                {
                    iAdvOVR = 1;
                    btn_AdvOVR.Text = _Advres.GetString(Resource.String.AdvLowPassFilterEnable);
                }
            };
            // Bit 3 of the second byte. It is packed into the write only on 55k units.
            btn_AdvInputShadowMethod.Click += (e, i) =>
            {
                if (iAdvShadow == 1)
                {
                    iAdvShadow = 0;
                    btn_AdvInputShadowMethod.Text = _Advres.GetString(Resource.String.AdvLowPassFilterDisable);
                    txt_B2bit3.Text = "";
                }
                else
                {
                    iAdvShadow = 1;
                    btn_AdvInputShadowMethod.Text = _Advres.GetString(Resource.String.AdvLowPassFilterEnable);
                    txt_B2bit3.Text = "√";
                }
            };


            btn_AdvSettingRead.Click += Btn_AdvSettingRead_Click;
            btn_AdvSettingWrite.Click += Btn_AdvSettingWrite_Click;

            _AdvProgressDialog = new ProgressDialog(this);
            
            // Resets the shared static entry so values from an earlier screen do not carry over.
            initAdvData();
        }

        private void Edt_AdvKWLimit_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            EditText et = (EditText)sender;
            // The editable is edited in place so the cursor and the field stay in sync.
            IEditable eda = et.EditableText;
            
            if (eda.ToString().Contains("."))
            {
                string text = eda.ToString();
                int dotIndex = text.IndexOf(".");
                // Counts digits after the first dot. For example, "12.345" has dotIndex 2 and
                // 6−2−1 = 3 digits, so characters from index 4 on are deleted, leaving "12.3".
                if ((text.Length - dotIndex - 1) > 1)
                {
                    // Deleting fires AfterTextChanged again. By then only one digit follows the
                    // dot, so the second pass changes nothing.
                    eda.Delete(dotIndex + 2, text.Length);
                }
            }
        }
        
        /// <summary>
        /// Flipped on each tick to alternate the read button's background.
        /// </summary>
        bool btnFlag = false;
        /// <summary>
        /// Timer callback, running off the UI thread. It blinks the read button until a read
        /// succeeds, then restores the button and stops its own timer.
        /// </summary>
        private void CheckStatus(Object state)
        {
            TimerExampleState statsCheck = (TimerExampleState)state;
            
            // Widgets may only be touched on the UI thread, so the toggle is posted rather than
            // run here.
            _AdvHandler.Post(() =>
            {
                btnFlag = !btnFlag;
                if (btnFlag)
                {
                    btn_AdvSettingRead.SetBackgroundResource(Resource.Drawable.square_shape_b);
                }
                else
                {
                    btn_AdvSettingRead.SetBackgroundResource(Resource.Drawable.square_shape_gray);
                }
            });
            // Once a read has succeeded, the restore is posted after this tick's toggle, so the
            // button ends on square_shape_b.
            if (firstRead)
            {
                try
                {
                    _AdvHandler.Post(() =>
                    {
                        btn_AdvSettingRead.Text = _Advres.GetString(Resource.String.AdvSettingRead);
                        btn_AdvSettingRead.SetBackgroundResource(Resource.Drawable.square_shape_b);
                    });
                    // If a tick still in flight finds tmr already cleared, the null dereference
                    // lands in the empty catch.
                    statsCheck.tmr.Dispose();
                }
                catch { }

                // statsCheck is the same object as mts, so this also clears mts.tmr and OnPause
                // skips disposing.
                statsCheck.tmr = null;//資源回收
                statsCheck.counter = 0;
            }

        }

        /// <summary>
        /// Validates every field, packs the values into _AdvData[0], and arms the write handshake.
        /// The result is judged only by whether _AdvWriteFlag has been cleared when the delayed
        /// check runs.
        /// </summary>
        private void Btn_AdvSettingWrite_Click(object sender, EventArgs e)
        {
            // The command is set before the firstRead check, so it changes even when the write is
            // refused.
            SendAndReadThread.advWriteCmd = SendAndReadThread.sendAdvWriteCmd.Write1;
            // A prior successful read is required: it supplies the untouched bits of _BitSelect2
            // and the nowMachine_series value compared afterwards.
            if (!firstRead)
            {
                Toast.MakeText(this, _Advres.GetString(Resource.String.AdvSettingWriteFail), ToastLength.Short).Show();
                return;
            }
            // The dialog is shown before validation; every path below either dismisses it now or
            // dismisses it in the delayed check.
            _AdvProgressDialog.SetMessage(_Advres.GetString(Resource.String.AdvSettingWriting));
            _AdvProgressDialog.SetCancelable(false);
            _AdvProgressDialog.Show();
            // Packs bit 7 down to bit 0 in order. For example, series mode 1, Modbus 1 and
            // low-pass 1 with the rest 0 gives 128 + 64 + 16 = 208.
            _AdvData[0]._BitSelect1 = Convert.ToByte(iAdvABSeriesInputMode * 128 + iAdvModbusFormat * 64 + iAdvInputResisSensitivity * 32 + iAdvLowPassFilter * 16 + iAdvCurrentGain * 8 + iAdvIsland * 4 + iAdvInputResDetect * 2 + iAdvOutputLeakageCurrentDetect);
            // For the second byte, bits 7 to 4 are taken from the last read value, so settings
            // this screen does not show are written back unchanged.
            if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
            {
                // BitArray indexes a byte from the least significant bit, so bitArray[7] is the
                // 128 bit.
                BitArray bitArray = new BitArray(new byte[] { _AdvData[0]._BitSelect2 });
                int AdvDelayEnable = 0,AdvRsv7 = 0,AdvRsv5 = 0,AdvRsv4 = 0;

                if (bitArray[7])
                    AdvRsv7 = 1;
                else
                    AdvRsv7 = 0;
                if (bitArray[6])
                    AdvDelayEnable = 1;
                else
                    AdvDelayEnable = 0;
                if (bitArray[5])
                    AdvRsv5 = 1;
                else
                    AdvRsv5 = 0;
                if (bitArray[4])
                    AdvRsv4 = 1;
                else
                    AdvRsv4 = 0;

                // Example: a read value of 0x50 (bits 6 and 4) with shadow 1 and EPO 1 gives 64 +
                // 16 + 8 + 1 = 89.
                _AdvData[0]._BitSelect2 = Convert.ToByte(AdvRsv7 * 128 + AdvDelayEnable * 64 + AdvRsv5 * 32 + AdvRsv4 * 16
                                    + iAdvShadow * 8 + iAdvInputResDetectMethod * 4 + iAdvOutputLeakageCurrentDetectMethod * 2 + iAdvEPO);
            }
            else
            {
                // On other machine types bit 3 is also copied from the read value, so the shadow
                // toggle never reaches the device there.
                BitArray bitArray = new BitArray(new byte[] { _AdvData[0]._BitSelect2 });
                int AdvRsv7 = 0, AdvDelayEnable = 0, AdvRsv5 = 0, AdvRsv4 = 0, AdvVer = 0;

                if (bitArray[7])
                    AdvRsv7 = 1;
                else
                    AdvRsv7 = 0;
                if (bitArray[6])
                    AdvDelayEnable = 1;
                else
                    AdvDelayEnable = 0;
                if (bitArray[5])
                    AdvRsv5 = 1;
                else
                    AdvRsv5 = 0;
                if (bitArray[4])
                    AdvRsv4 = 1;
                else
                    AdvRsv4 = 0;
                if (bitArray[3])
                    AdvVer = 1;
                else
                    AdvVer = 0;

                _AdvData[0]._BitSelect2 = Convert.ToByte(AdvRsv7 * 128 + AdvDelayEnable * 64 + AdvRsv5 * 32 + AdvRsv4 * 16 + AdvVer * 8
                                     + iAdvInputResDetectMethod * 4 + iAdvOutputLeakageCurrentDetectMethod * 2 + iAdvEPO);
            }


            // OVR is sent as a two-byte value, 0x0000 or 0x0001.
            if (iAdvOVR == 0)
            {
                _AdvData[0]._writeOVR[0] = 0x00;
                _AdvData[0]._writeOVR[1] = 0x00;
            }
            else if (iAdvOVR == 1)
            {
                _AdvData[0]._writeOVR[0] = 0x00;
                _AdvData[0]._writeOVR[1] = 0x01;
            }
                


            // One flag per field; all required flags must be true before the write is armed. The
            // str* strings collect the names of rejected fields so one toast can list them.
            bool flagKWLimit = false, flagKWH = false, flagCompenyName = false, flagModelName = false, flagMachineNumber = false,
                flagVpset = false, flagK2 = false, flagScanBetween = false;
            String strKWLimit = "", strKWH = "", strCompenyName = "", strModelName = "", strMachineNumber = "", strVpset = "", strK2="", strScanBetween="";

            #region 20211102-CT-kW偵測間隔時間 
            if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
            {
                // Accepts 20 to 180 seconds. Text that is not an integer makes Convert.ToInt32
                // throw. In this range the high byte is 0, so 60 becomes {0, 60}.
                if (edt_ScanBetween.Text.Length > 0 && (Convert.ToInt32(edt_ScanBetween.Text) >= 20 && Convert.ToInt32(edt_ScanBetween.Text) <= 180))
                {
                    int tmpScanBetween = Convert.ToInt32(edt_ScanBetween.Text);
                    //20200225
                    if (tmpScanBetween > 0)
                    {
                        byte[] bb = new byte[2];
                        bb[0] = Convert.ToByte(tmpScanBetween / 256);//b1
                        bb[1] = Convert.ToByte(tmpScanBetween % 256);//b2
                        // A rejected value leaves _writeScanBetween as it was and only clears the
                        // flag.
                        _AdvData[0]._writeScanBetween = bb;
                    }
                    flagScanBetween = true;
                }
                else
                {
                    strScanBetween = _Advres.GetString(Resource.String.SettingScanBetween);
                }
            }
            #endregion

            #region 20220620-kW limit
            if(GattCallBackClass.Machine_Type== GattCallBackClass.machType._55k)
            {
                // 55k accepts 1 to 75 kW, stored big-endian as tenths. For example, 12.5 becomes
                // 125, giving {0, 125}, and 75 becomes 750, giving {2, 238}.
                if (edt_AdvKWLimit.Text != "" && Convert.ToDouble(edt_AdvKWLimit.Text) >= 1 && Convert.ToDouble(edt_AdvKWLimit.Text) <= 75.0)
                {
                    //20200225(plus)
                    int tmpK = Convert.ToInt32(Convert.ToDouble(edt_AdvKWLimit.Text) * 10);
                    byte[] bb = new byte[2];
                    bb[0] = Convert.ToByte(tmpK / 256);//b1
                    bb[1] = Convert.ToByte(tmpK % 256);//b2
                    _AdvData[0]._writeKWLimit = bb;
                    flagKWLimit = true;
                }
                else
                {
                    strKWLimit = _Advres.GetString(Resource.String.AdvSettingKWLimit);
                }
            }
            else if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
            {
                // 7k200 accepts 0.5 to 9.2 kW, which is 5 to 92 tenths. The high byte is therefore
                // 0 and the low byte holds the whole value, so 9.2 gives {0, 92}.
                if (edt_AdvKWLimit.Text != "" && Convert.ToDouble(edt_AdvKWLimit.Text) >= 0.5 && Convert.ToDouble(edt_AdvKWLimit.Text) <= 9.2)
                {
                    //20200225(plus)
                    double tmpK = Convert.ToInt32(Convert.ToDouble(edt_AdvKWLimit.Text) * 10);
                    byte[] bb = new byte[2];
                    bb[0] = Convert.ToByte(tmpK / 256);//b1
                    bb[1] = Convert.ToByte(tmpK % 256);//b2
                    _AdvData[0]._writeKWLimit = bb;
                    flagKWLimit = true;
                }
                else
                {
                    strKWLimit = _Advres.GetString(Resource.String.AdvSettingKWLimit7k200);
                }
            }
            #endregion

            // At most nine digits, so the value stays below 999,999,999 and fits an int. It is
            // split into two 16-bit words, each stored big-endian.
            if (edt_AdvKWH.Text.Length > 0 && edt_AdvKWH.Text.Length <= 9)
            {
                int tmpKWH = Convert.ToInt32(edt_AdvKWH.Text);
                if (tmpKWH > 0)
                {
                    // Example: 123456 gives words 1 and 57920, so the bytes are {0, 1, 226, 64}.
                    int tmpWH1 = tmpKWH / 65536;
                    int tmpWH2 = tmpKWH % 65536;
                    _AdvData[0]._writeKWH[0] = Convert.ToByte(tmpWH1 / 256);
                    _AdvData[0]._writeKWH[1] = Convert.ToByte(tmpWH1 % 256);
                    _AdvData[0]._writeKWH[2] = Convert.ToByte(tmpWH2 / 256);
                    _AdvData[0]._writeKWH[3] = Convert.ToByte(tmpWH2 % 256);
                }
                else
                {
                    // Zero or negative input such as "-5" passes the length check and writes four
                    // zero bytes.
                    _AdvData[0]._writeKWH[0] = 0x00;
                    _AdvData[0]._writeKWH[1] = 0x00;
                    _AdvData[0]._writeKWH[2] = 0x00;
                    _AdvData[0]._writeKWH[3] = 0x00;
                }
                flagKWH = true;
            }
            else
            {
                strKWH = _Advres.GetString(Resource.String.AdvSettingKWH);
            }


            int lReplaceCount3 = 0;
            // Encoding.ASCII turns non-ASCII characters into '?'. Zero bytes are skipped and at
            // most ten bytes are copied, but the count keeps rising, so longer text fails the
            // check below.
            byte[] arrBytes1 = Encoding.ASCII.GetBytes(edt_AdvCompeny.Text);
            byte[] arrBytes2 = new byte[10];
            for (int i = 0; i < arrBytes1.Length; i++)
            {
                if (arrBytes1[i] != 0x00)
                {
                    if (lReplaceCount3 < arrBytes2.Length)
                        arrBytes2[lReplaceCount3] = arrBytes1[i];

                    lReplaceCount3++;
                }
            }

            // Accepts 1 to 10 bytes. The unused tail of the ten-byte buffer stays zero, which pads
            // the name.
            if (lReplaceCount3 > 0 && lReplaceCount3 <= 10)
            {
                for (int i = 0; i < arrBytes2.Length; i++)
                {
                    _AdvData[0]._writeCompenyName[i] = arrBytes2[i];
                }
                flagCompenyName = true;
            }
            else
            {
                strCompenyName = _Advres.GetString(Resource.String.AdvSettingCompenyName);
            }

            int lReplaceCount4 = 0;
            // Model name follows the same rules as the company name: ASCII, zero bytes skipped, 1
            // to 10 bytes, zero padded.
            byte[] arrBytes3 = Encoding.ASCII.GetBytes(edt_AdvModel.Text);
            byte[] arrBytes4 = new byte[10];
            for (int i = 0; i < arrBytes3.Length; i++)
            {
                if (arrBytes3[i] != 0x00)
                {
                    if (lReplaceCount4 < arrBytes4.Length)
                        arrBytes4[lReplaceCount4] = arrBytes3[i];

                    lReplaceCount4++;
                }
            }
            if (lReplaceCount4 > 0 && lReplaceCount4 <= 10)
            {
                for (int i = 0; i < arrBytes4.Length; i++)
                {
                    _AdvData[0]._writeModelName[i] = arrBytes4[i];
                }
                flagModelName = true;
            }
            else
            {
                strModelName = _Advres.GetString(Resource.String.AdvSettingModelName);
            }

            int lReplaceCount5 = 0;
            // The machine number uses an 18-byte buffer but accepts only exactly 13 or 14 non-zero
            // bytes; the remaining bytes stay zero.
            byte[] arrBytes5 = Encoding.ASCII.GetBytes(edt_AdvMachNum.Text);
            byte[] arrBytes6 = new byte[18];
            for (int i = 0; i < arrBytes5.Length; i++)
            {
                if (arrBytes5[i] != 0x00)
                {
                    if (lReplaceCount5 < arrBytes6.Length)
                        arrBytes6[lReplaceCount5] = arrBytes5[i];

                    lReplaceCount5++;
                }
            }
            if (lReplaceCount5 == 13 || lReplaceCount5 == 14)
            {
                for (int i = 0; i < arrBytes6.Length; i++)
                {
                    _AdvData[0]._writeMachineNumber[i] = arrBytes6[i];
                }
                flagMachineNumber = true;
            }
            else
            {
                strMachineNumber = _Advres.GetString(Resource.String.AdvSettingMachineNumber);
            }

            // Vpset is never rejected. Whatever Vpset_Value holds is written big-endian, so 246
            // gives {0, 246}.
            _AdvData[0]._writeVpset[0] = Convert.ToByte(Vpset_Value / 256);
            _AdvData[0]._writeVpset[1] = Convert.ToByte(Vpset_Value % 256);
            flagVpset = true;

            // K2 accepts −22 to 22. Non-negative values are written as {0, value}.
            if (edt_K2.Text.Length > 0 && (Convert.ToInt32(edt_K2.Text) >= -22 && Convert.ToInt32(edt_K2.Text) <= 22))
            {
                int tmpK2 = Convert.ToInt32(edt_K2.Text);

                if(tmpK2 >= 0)
                {
                    _AdvData[0]._writeK2[0] = Convert.ToByte(tmpK2 / 256);//b1
                    _AdvData[0]._writeK2[1] = Convert.ToByte(tmpK2 % 256);//b2
                }
                else
                {
                    // For negative values the magnitude is passed to ConvertTo2Complemnt_16bit.
                    // Result index 1 goes to byte 0 and index 0 to byte 1.
                    FunctionClass functionClass = new FunctionClass();
                    int magnitude = tmpK2 * -1;
                    _AdvData[0]._writeK2[0] = functionClass.ConvertTo2Complemnt_16bit(magnitude)[1];
                    _AdvData[0]._writeK2[1] = functionClass.ConvertTo2Complemnt_16bit(magnitude)[0];
                }
                flagK2 = true;
            }
            else
            {
                strK2 = _Advres.GetString(Resource.String.AdvSettingK2);
            }
            //20211102
            if (GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
            {
                // 7k200 needs every flag except scan interval. On success the write is armed and
                // judged after 7 seconds.
                if (flagKWLimit && flagKWH && flagCompenyName && flagModelName && flagMachineNumber && flagVpset && flagK2)
                {
                    _AdvWriteFlag = true;
                    // Runs on the UI thread after the wait. If the flag is still set, no
                    // completion was seen: the flag is cleared, the command set back to Write1,
                    // and the failure message shown. If the flag was cleared meanwhile, success is
                    // reported.
                    _AdvHandler.PostDelayed(() =>
                    {
                        try { _AdvProgressDialog.Dismiss(); }
                        catch { }
                        if (_AdvWriteFlag)
                        {
                            _AdvWriteFlag = false;
                            SendAndReadThread.advWriteCmd =
                                SendAndReadThread.sendAdvWriteCmd.Write1;
                            Toast.MakeText(this, _Advres.GetString(Resource.String.AdvSettingWriting1),
                                ToastLength.Short).Show();
                        }
                        else
                        {
                            Toast.MakeText(this, _Advres.GetString(Resource.String.AdvSettingWriting2),
                                ToastLength.Short).Show();
                            // After a successful write, a machine number that differs from the one
                            // read ends the connection and this screen.
                            if (!nowMachine_series.Equals(edt_AdvMachNum.Text))
                            {
                                GattCallBackClass.mBluetoothGatt.Disconnect();//先中斷，去讀別台機器的資訊
                                Finish();
                            }
                        }
                    }, 7000);
                }
                else
                {
                    // Validation failed, so nothing is armed. The toast appends the name of each
                    // rejected field.
                    _AdvProgressDialog.Dismiss();

                    Toast.MakeText(this, _Advres.GetString(Resource.String.AdvSettingWriting1) + strKWLimit + strKWH + strCompenyName + strModelName + strMachineNumber + strVpset + strK2, ToastLength.Short).Show();
                    strKWLimit = "";
                    strKWH = "";
                    strCompenyName = "";
                    strModelName = "";
                    strMachineNumber = "";
                    strVpset = "";
                    strK2 = "";
                }
            }
            else if(GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
            {
                // 55k also requires a valid scan interval and waits 10 seconds instead of 7.
                if (flagKWLimit && flagKWH && flagCompenyName && flagModelName && flagMachineNumber && flagVpset && flagK2 && flagScanBetween)
                {
                    _AdvWriteFlag = true;
                    _AdvHandler.PostDelayed(() =>
                    {
                        try { _AdvProgressDialog.Dismiss(); }
                        catch { }
                        if (_AdvWriteFlag)
                        {
                            _AdvWriteFlag = false;
                            SendAndReadThread.advWriteCmd =
                                SendAndReadThread.sendAdvWriteCmd.Write1;
                            Toast.MakeText(this, _Advres.GetString(Resource.String.AdvSettingWriting1),
                                ToastLength.Short).Show();
                        }
                        else
                        {
                            Toast.MakeText(this, _Advres.GetString(Resource.String.AdvSettingWriting2),
                                ToastLength.Short).Show();
                            if (!nowMachine_series.Equals(edt_AdvMachNum.Text))
                            {
                                GattCallBackClass.mBluetoothGatt.Disconnect();//先中斷，去讀別台機器的資訊
                                Finish();
                            }
                        }
                    }, 10000);
                }
                else
                {
                    // Same failure report as above, with the scan-interval name added when that
                    // field was rejected.
                    _AdvProgressDialog.Dismiss();

                    Toast.MakeText(this, _Advres.GetString(Resource.String.AdvSettingWriting1) + strKWLimit + strKWH + strCompenyName + strModelName + strMachineNumber + strVpset + strK2 + strScanBetween, ToastLength.Short).Show();
                    strKWLimit = "";
                    strKWH = "";
                    strCompenyName = "";
                    strModelName = "";
                    strMachineNumber = "";
                    strVpset = "";
                    strK2 = "";
                    strScanBetween = "";
                }
            }
            
            
        }

        /// <summary>
        /// Arms a read and judges it after 8 seconds. A successful read refills every widget and
        /// 0/1 field from _AdvData[0], chooses the Vpset spinner entry, and sets firstRead.
        /// </summary>
        private void Btn_AdvSettingRead_Click(object sender, EventArgs e)
        {
            SendAndReadThread.advReadCmd = SendAndReadThread.sendAdvReadCmd.Request1;
            _AdvProgressDialog.SetMessage(_Advres.GetString(Resource.String.AdvSettingReading));
            _AdvProgressDialog.SetCancelable(false);
            _AdvProgressDialog.Show();
            // The flag is raised after the command is set. The delayed check treats a cleared flag
            // as a finished read.
            _AdvReadFlag = true;

            _AdvHandler.PostDelayed(() =>
            {
                _AdvProgressDialog.Dismiss();
                // A cleared flag means _AdvData[0] is taken as holding fresh device values.
                if (!_AdvReadFlag)
                {
                    // Unpacking mirrors the write. bitArray1[7] is series mode, down to
                    // bitArray1[0] for output leakage. bitArray2 bits 0 to 3 are EPO, leakage
                    // method, resistance method and shadow.
                    BitArray bitArray1 = new BitArray(new byte[] { _AdvData[0]._BitSelect1 });
                    BitArray bitArray2 = new BitArray(new byte[] { _AdvData[0]._BitSelect2 });

                    if (bitArray1[7])
                    {
                        rbg_AdvAB1.Checked = true;
                        iAdvABSeriesInputMode = 1;
                        txt_AdvByte1Num0.Text = _Advres.GetString(Resource.String.AdvByte1) +
                                                _Advres.GetString(Resource.String.AdvSeriesMode);
                    }
                    else
                    {
                        rbg_AdvAB0.Checked = true;
                        iAdvABSeriesInputMode = 0;
                        txt_AdvByte1Num0.Text = _Advres.GetString(Resource.String.AdvByte1) +
                                                _Advres.GetString(Resource.String.AdvSingleMode);
                    }

                    if (bitArray1[6])
                    {
                        btn_AdvModbusFormat.Text =
                            _Advres.GetString(Resource.String.AdvModbusFormatEnable);
                        iAdvModbusFormat = 1;
                        txt_B1bit1.Text = "√";
                    }
                    else
                    {
                        btn_AdvModbusFormat.Text =
                            _Advres.GetString(Resource.String.AdvModbusFormatDisable);
                        iAdvModbusFormat = 0;
                        txt_B1bit1.Text = "";
                    }
                    if (bitArray1[5])
                    {
                        btn_AdvInputResisSensitivity.Text =
                            _Advres.GetString(Resource.String.AdvInputResisSensitivity30K);
                        iAdvInputResisSensitivity = 1;
                        txt_B1bit2.Text = "√";
                    }
                    else
                    {
                        btn_AdvInputResisSensitivity.Text =
                            _Advres.GetString(Resource.String.AdvInputResisSensitivity50K);
                        iAdvInputResisSensitivity = 0;
                        txt_B1bit2.Text = "";
                    }
                    if (bitArray1[4])
                    {
                        btn_AdvLowPassFilter.Text = _Advres.GetString(Resource.String.AdvLowPassFilterEnable);
                        iAdvLowPassFilter = 1;
                        txt_B1bit3.Text = "√";
                    }
                    else
                    {
                        btn_AdvLowPassFilter.Text = _Advres.GetString(Resource.String.AdvLowPassFilterDisable);
                        iAdvLowPassFilter = 0;
                        txt_B1bit3.Text = "";
                    }
                    if (bitArray1[3])
                    {
                        btn_AdvCurrentGain.Text = _Advres.GetString(Resource.String.AdvCurrentGain100);
                        iAdvCurrentGain = 1;
                        txt_B1bit4.Text = "√";
                    }
                    else
                    {
                        btn_AdvCurrentGain.Text = _Advres.GetString(Resource.String.AdvCurrentGain75);
                        iAdvCurrentGain = 0;
                        txt_B1bit4.Text = "";
                    }
                    if (bitArray1[2])
                    {
                        btn_AdvIsland.Text = _Advres.GetString(Resource.String.AdvIsland100);
                        iAdvIsland = 1;
                        txt_B1bit5.Text = "√";
                    }
                    else
                    {
                        btn_AdvIsland.Text = _Advres.GetString(Resource.String.AdvCurrentGain75);
                        iAdvIsland = 0;
                        txt_B1bit5.Text = "";
                    }
                    if (bitArray1[1])
                    {
                        btn_AdvInputResDetect.Text = _Advres.GetString(Resource.String.AdvLowPassFilterEnable);
                        iAdvInputResDetect = 1;
                        txt_B1bit6.Text = "√";
                    }
                    else
                    {
                        btn_AdvInputResDetect.Text = _Advres.GetString(Resource.String.AdvLowPassFilterDisable);
                        iAdvInputResDetect = 0;
                        txt_B1bit6.Text = "";
                    }
                    if (bitArray1[0])
                    {
                        btn_AdvOutputLeakageCurrentDetect.Text =
                            _Advres.GetString(Resource.String.AdvLowPassFilterEnable);
                        iAdvOutputLeakageCurrentDetect = 1;
                        txt_B1bit7.Text = "√";
                    }
                    else
                    {
                        btn_AdvOutputLeakageCurrentDetect.Text =
                            _Advres.GetString(Resource.String.AdvLowPassFilterDisable);
                        iAdvOutputLeakageCurrentDetect = 0;
                        txt_B1bit7.Text = "";
                    }
                    if (bitArray2[0])
                    {
                        btn_AdvEPO.Text = _Advres.GetString(Resource.String.AdvEPODisable);
                        iAdvEPO = 1;
                        txt_B2bit0.Text = "√";
                    }
                    else
                    {
                        btn_AdvEPO.Text = _Advres.GetString(Resource.String.AdvEPOEnable);
                        iAdvEPO = 0;
                        txt_B2bit0.Text = "";
                    }
                    if (bitArray2[1])
                    {
                        btn_AdvOutputLeakageCurrentDetectMethod.Text =
                            _Advres.GetString(Resource.String.AdvMethodType2);
                        iAdvOutputLeakageCurrentDetectMethod = 1;
                        txt_B2bit1.Text = "√";
                    }
                    else
                    {
                        btn_AdvOutputLeakageCurrentDetectMethod.Text =
                            _Advres.GetString(Resource.String.AdvMethodType1);
                        iAdvOutputLeakageCurrentDetectMethod = 0;
                        txt_B2bit1.Text = "";
                    }
                    if (bitArray2[2])
                    {
                        btn_AdvInputResDetectMethod.Text = _Advres.GetString(Resource.String.AdvMethodType2);
                        iAdvInputResDetectMethod = 1;
                        txt_B2bit2.Text = "√";
                    }
                    else
                    {
                        btn_AdvInputResDetectMethod.Text = _Advres.GetString(Resource.String.AdvMethodType1);
                        iAdvInputResDetectMethod = 0;
                        txt_B2bit2.Text = "";
                    }
                    // Bit 3 is decoded on every machine type, even though the shadow button is
                    // visible only on 55k.
                    if (bitArray2[3])
                    {
                        btn_AdvInputShadowMethod.Text = _Advres.GetString(Resource.String.AdvLowPassFilterEnable);
                        iAdvShadow = 1;
                        txt_B2bit3.Text = "√";
                    }
                    else
                    {
                        btn_AdvInputShadowMethod.Text = _Advres.GetString(Resource.String.AdvLowPassFilterDisable);
                        iAdvShadow = 0;
                        txt_B2bit3.Text = "";
                    }

                    // Only the second OVR byte is checked. Values other than 0 or 1 leave iAdvOVR
                    // and the button unchanged.
                    if (_AdvData[0]._readOVR[1] == 0)
                    {
                        iAdvOVR = 0;
                        btn_AdvOVR.Text = _Advres.GetString(Resource.String.AdvLowPassFilterDisable);
                    }
                    else if (_AdvData[0]._readOVR[1] == 1)
                    {
                        iAdvOVR = 1;
                        btn_AdvOVR.Text = _Advres.GetString(Resource.String.AdvLowPassFilterEnable);
                    }
                    // Reverses the tenfold scaling used on write and shows one decimal place.
                    edt_AdvKWLimit.Text = (_AdvData[0]._readKWLimit / 10).ToString("#0.0");
                    edt_AdvKWH.Text = _AdvData[0]._readKWH;
                    Console.WriteLine(_AdvData[0]._readCompenyName+ "----------------Company");
                    // Fixed-size text fields arrive zero padded, so NUL characters are removed
                    // before display.
                    edt_AdvCompeny.Text = _AdvData[0]._readCompenyName.Replace("\0", "");
                    edt_AdvModel.Text = _AdvData[0]._readModelName.Replace("\0", "");
                    string machineNumber = _AdvData[0]._readMachineNumber.Replace("\0", "");
                    edt_AdvMachNum.Text = machineNumber;

                    // The read Vpset is searched in the tables, and its position there selects the
                    // same position in the table that _C09F picks. For example, a read of 296 is
                    // index 2 of the 277 table; with _C09F 3 that gives 246 and spinner entry 2.
                    bool vpsetNotInGroup = true;
                    _C09F = Convert.ToInt32(_AdvData[0]._readC09F);

                    int i_v;
                    // 7k200 searches only the 220 and 230 tables (j = 2 and 3); other types search
                    // all four.
                    if(GattCallBackClass.Machine_Type == GattCallBackClass.machType._7k200)
                    {
                        i_v = 2;
                    }
                    else if(GattCallBackClass.Machine_Type == GattCallBackClass.machType._55k)
                    {
                        i_v = 0;
                    }
                    else
                    {
                        i_v = 0;
                    }

                    for (int j = i_v; j < 4; j++)
                    {
                        int[] p;
                        switch (j)
                        {
                            case 0:
                                p = vpsetValue277;
                                break;
                            case 1:
                                p = vpsetValue288;
                                break;
                            case 2:
                                p = vpsetValue220;
                                break;
                            case 3:
                                p = vpsetValue230;
                                break;
                            default:
                                p = vpsetValue230;
                                break;
                        }

                        for (int i = 0; i < p.Length; i++)
                        {
                            // _readVpset is parsed as an integer on every comparison.
                            if (p[i] == Convert.ToInt32(_AdvData[0]._readVpset))
                            {
                                vpsetNotInGroup = false;

                                if (_C09F == 0 || _C09F == 5)
                                {
                                    Vpset_Value = vpsetValue220[i];
                                }
                                else if (_C09F == 1 || _C09F == 2)
                                {
                                    Vpset_Value = vpsetValue277[i];
                                }
                                else if (_C09F == 3)
                                {
                                    Vpset_Value = vpsetValue230[i];
                                }
                                else if (_C09F == 4)
                                {
                                    Vpset_Value = vpsetValue288[i];
                                }


                                // break leaves only the inner loop, so later tables are still
                                // searched and a later match overwrites this selection.
                                sp_Vpset.SetSelection(i);
                                break;
                            }
                        }

                        // vpsetNotInGroup is not reset per table. The fallback to entry 0 runs
                        // after each table until the first match, and a later match still
                        // overrides it.
                        if (vpsetNotInGroup)
                        {
                            if (_C09F == 0 || _C09F == 5)
                            {
                                Vpset_Value = vpsetValue220[0];
                            }
                            else if (_C09F == 1 || _C09F == 2)
                            {
                                Vpset_Value = vpsetValue277[0];
                            }
                            else if (_C09F == 3)
                            {
                                Vpset_Value = vpsetValue230[0];
                            }
                            else if (_C09F == 4)
                            {
                                Vpset_Value = vpsetValue288[0];
                            }

                            sp_Vpset.SetSelection(0);
                        }
                    }
                    // Scan interval and K2 are shown as the read strings, without conversion.
                    edt_ScanBetween.Text = _AdvData[0]._readScanBetween;
                    edt_K2.Text = _AdvData[0]._readK2;
                    // Kept so a later write can tell whether the machine number was changed.
                    nowMachine_series = machineNumber;
                    Toast.MakeText(this, _Advres.GetString(Resource.String.AdvReadSucceed), ToastLength.Short).Show();
                    // Unlocks writing and tells CheckStatus to stop blinking.
                    firstRead = true;
                }
                else
                {
                    // Timeout: the flag is lowered and the command set again so the next tap
                    // starts from the same state.
                    _AdvReadFlag = false;
                    SendAndReadThread.advReadCmd = SendAndReadThread.sendAdvReadCmd.Request1;
                    Toast.MakeText(this, _Advres.GetString(Resource.String.AdvReadFail), ToastLength.Short).Show();
                }
            }, 8000);

        }

        /// <summary>
        /// Leaves _AdvData with one entry whose write buffers have the sizes the write path fills.
        /// That is 2 bytes for kW limit, OVR, K2 and Vpset, 4 for energy, 10 each for company and
        /// model names, and 18 for the machine number.
        /// </summary>
        private void initAdvData()
        {
            // Clearing first keeps index 0 as the only entry even when the static list still holds
            // one from an earlier screen.
            _AdvData.Clear();
            _BitSelect1Tmp = new byte[2];
            _BitSelect2Tmp = new byte[2];

            // _readC09F starts as "0", so the read path parses it as 0 until the device reports
            // another value.
            _AdvData.Add(new AdvSettingData()
            {
                _BitSelect1 = 0,//可讀可寫
                _BitSelect2 = 0,//20200511(除新增，其它bit可能被蓋到)
                _readKWLimit = 0,
                _readKWH = "",
                _readCompenyName = "",
                _readModelName = "",
                _readMachineNumber = "",
                _readVpset = "",
                _readK2 = "",
                _readOVR = new byte[2],
                _readC09F = "0",
                _writeKWLimit = new byte[2],
                _writeOVR = new byte[2],
                _writeKWH = new byte[4],
                _writeCompenyName = new byte[10],
                _writeModelName = new byte[10],
                _writeMachineNumber = new byte[18],
                _writeK2 = new byte[2],
                _writeVpset = new byte[2]
            });

        }

        //輸出/輸入下拉式選單
        private void Sp_Vpset_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Maps the spinner position to a Vpset number from the table that _C09F picks; for
            // example, _C09F 4 and position 1 give 305.
            try
            {
                if (_C09F == 0 || _C09F == 5)
                {
                    Vpset_Value = vpsetValue220[sp_Vpset.SelectedItemPosition];
                }
                else if (_C09F == 1 || _C09F == 2)
                {
                    Vpset_Value = vpsetValue277[sp_Vpset.SelectedItemPosition];
                }
                else if (_C09F == 3)
                {
                    Vpset_Value = vpsetValue230[sp_Vpset.SelectedItemPosition];
                }
                else if (_C09F == 4)
                {
                    Vpset_Value = vpsetValue288[sp_Vpset.SelectedItemPosition];
                }
            }
            catch (Exception)
            {
                // If indexing throws, the first entry of the same table is used instead.
                if (_C09F == 0 || _C09F == 5)
                {
                    Vpset_Value = vpsetValue220[0];
                }
                else if (_C09F == 1 || _C09F == 2)
                {
                    Vpset_Value = vpsetValue277[0];
                }
                else if (_C09F == 3)
                {
                    Vpset_Value = vpsetValue230[0];
                }
                else if (_C09F == 4)
                {
                    Vpset_Value = vpsetValue288[0];
                }
            }
        }

    }
}
