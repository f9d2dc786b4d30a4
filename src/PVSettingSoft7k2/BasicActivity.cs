/*
 * Reads a device's basic settings and shows them in text views. On create, a background thread
 * loads the voltage table through FunctionClass. A 500 ms timer also starts blinking the Read
 * button. Pressing Read sets SendAndReadThread.basicReadCmd to Request1, shows a progress dialog
 * and raises bBasicReadFlag. Eight seconds later, a cleared flag counts as success: _BasicData[0]
 * is copied into the views and firstRead stops the blinking. A flag still set counts as failure
 * and is reset. Pausing disposes the timer, drops pending handler posts and finishes the activity.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BleConnectScanBarCode.Appdomain;
using PVSettingSoft7k2;
using PVSettingSoft7k2.Function;
using PVSettingSoft7k2.Model;
using PVtest.Model;
using SolarSettingTools_2.Function;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using static BleConnectScanBarCode.Appdomain.GattCallBackClass;
using static PVSettingSoft7k2.Model.AppUtility;

namespace PVSettingSoft7k2
{
    [Activity(Label = "BasucActivity", Theme = "@android:style/Theme.Black.NoTitleBar.Fullscreen", ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape)]
    public class BasicActivity : Activity
    {
        private Handler _BasicHandler;
        public static Context contextBasic;

        /// <summary>
        /// Set when Read is pressed. False when the 8-second check runs means the read succeeded.
        /// The failure path and OnPause both reset it to false.
        /// </summary>
        public static bool bBasicReadFlag = false;
        Button btn_Back;
        TextView txtID, txtCompany, txtModel, txtMachNum, txtOLV, txtULV, txtOPV, txtUPV, txtOVTT, txtUVTT, txtOF,
                 txtUF, txtOFTT, txtUFTT, txtRetryTime, txtPVInputMode, txtDSPVer, txtVpset, txtVpsetTitle,
                 txtMCUVer, txtLCDtitle, txtLCDVer;
        Button btn_BasicRead;

        /// <summary>
        /// Static and holds exactly one entry after initBasicData. The success path reads only
        /// index 0.
        /// </summary>
        public static List<BasicSettingData> _BasicData = new List<BasicSettingData>();
        ProgressDialog _BasicProgressDialog;
        private TextView txtOLVTitle;
        private TextView txtULVTitle;

        /// <summary>
        /// Carries the blink timer so CheckStatus and OnPause can both dispose it.
        /// </summary>
        private TimerExampleState mts = new TimerExampleState();
        private FunctionClass fc = new FunctionClass();
        /// <summary>
        /// Becomes true after the first successful read. The next timer tick then stops the
        /// blinking.
        /// </summary>
        private bool firstRead = false;
        /// <summary>
        /// Flipped on each tick, so the button background alternates every 500 ms, a full blink
        /// cycle of 1 s.
        /// </summary>
        private bool btnFlag = false;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.BasicSetting);
            contextBasic = this;
            _BasicHandler = new Handler();
            findViews();

            // getVoltTable in the read callback depends on this table being loaded. The thread is
            // not joined.
            Thread VoltTableRead = new Thread(fc.ReadVoltTalbe);   //讀電壓對照表
            VoltTableRead.Start(this);      //使用不是靜態的function一定要加參數
        }

        /// <summary>
        /// Disposes the timer (null-conditional because CheckStatus may already have set it to
        /// null). It then removes every pending handler post, including the delayed read check,
        /// before finishing.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            bBasicReadFlag = false;
            contextBasic = null;
            mts.tmr?.Dispose();
            _BasicHandler.RemoveCallbacksAndMessages(null);
            this.Finish();
        }


        private void findViews()
        {

            //初始化計時器
            TimerCallback TimeCallback = new TimerCallback(CheckStatus);

            // Due time 0 and period 500 ms: CheckStatus runs at once and then every half second on
            // a thread-pool thread. This is why it changes views only through _BasicHandler.Post.
            System.Threading.Timer stateTimer = new System.Threading.Timer(TimeCallback, mts, 0, 500);

            mts.tmr = stateTimer;

            btn_Back = FindViewById<Button>(Resource.Id.btn_BasicBack);
            btn_Back.Click += (e, i) =>
            {
                OnPause();
            };

            txtID = FindViewById<TextView>(Resource.Id.txtID);
            txtCompany = FindViewById<TextView>(Resource.Id.txtCompany);
            txtModel = FindViewById<TextView>(Resource.Id.txtModel);
            txtMachNum = FindViewById<TextView>(Resource.Id.txtMachNum);
            txtOLV = FindViewById<TextView>(Resource.Id.txtOLV);
            txtULV = FindViewById<TextView>(Resource.Id.txtULV);
            txtOPV = FindViewById<TextView>(Resource.Id.txtOPV);
            txtUPV = FindViewById<TextView>(Resource.Id.txtUPV);
            txtOVTT = FindViewById<TextView>(Resource.Id.txtOVTT);
            txtUVTT = FindViewById<TextView>(Resource.Id.txtUVTT);
            txtOF = FindViewById<TextView>(Resource.Id.txtOF);
            txtUF = FindViewById<TextView>(Resource.Id.txtUF);
            txtOFTT = FindViewById<TextView>(Resource.Id.txtOFTT);
            txtUFTT = FindViewById<TextView>(Resource.Id.txtUFTT);
            txtRetryTime = FindViewById<TextView>(Resource.Id.txtRetryTime);
            txtPVInputMode = FindViewById<TextView>(Resource.Id.txtPVInputMode);
            txtDSPVer = FindViewById<TextView>(Resource.Id.txtDSPVer);
            txtVpset = FindViewById<TextView>(Resource.Id.txtVpset);
            txtVpsetTitle = FindViewById<TextView>(Resource.Id.txtVpsetTitle);
            txtMCUVer = FindViewById<TextView>(Resource.Id.txtMCUVer);
            txtLCDtitle = FindViewById<TextView>(Resource.Id.txtLCDtitle);
            txtLCDVer = FindViewById<TextView>(Resource.Id.txtLCDVer);
            txtOLVTitle = FindViewById<TextView>(Resource.Id.txtOLVTitle);
            txtULVTitle = FindViewById<TextView>(Resource.Id.txtULVTitle);


            // The LCD version row is always hidden.
            txtLCDtitle.Visibility = ViewStates.Gone;
            txtLCDVer.Visibility = ViewStates.Gone;


            btn_BasicRead = FindViewById<Button>(Resource.Id.btn_BasicRead);
            btn_BasicRead.Click += Btn_BasicRead_Click;

            _BasicProgressDialog = new ProgressDialog(this);

            initBasicData();

            // The Vpset row is always hidden, though its value is still filled on a successful
            // read.
            txtVpsetTitle.Visibility = ViewStates.Gone;
            txtVpset.Visibility = ViewStates.Gone;

            // The over/under voltage rows show only for _55k. For _7k200 they are hidden, and any
            // other type keeps the layout's default.
            if (Machine_Type == machType._7k200)
            {
                txtOLVTitle.Visibility = ViewStates.Gone;
                txtULVTitle.Visibility = ViewStates.Gone;
                txtOLV.Visibility = ViewStates.Gone;
                txtULV.Visibility = ViewStates.Gone;
            }
            else if (Machine_Type == machType._55k)
            {
                txtOLVTitle.Visibility = ViewStates.Visible;
                txtULVTitle.Visibility = ViewStates.Visible;
                txtOLV.Visibility = ViewStates.Visible;
                txtULV.Visibility = ViewStates.Visible;
            }
        }

        //按鈕狀態改變
        private void CheckStatus(Object state)
        {
            // Each tick first posts a background toggle, then may stop the timer.
            TimerExampleState s = (TimerExampleState)state;

            _BasicHandler.Post(() => {     //改變按鈕狀態
                btnFlag = !btnFlag;
                if (btnFlag == true)
                {
                    btn_BasicRead.SetBackgroundResource(Resource.Drawable.buttonread_pressed);
                }
                else
                {
                    btn_BasicRead.SetBackgroundResource(Resource.Drawable.buttonread);
                }
            });


            // On the tick after a successful read, a second post resets the button text and sets
            // the pressed background. It is queued after the toggle post from the same tick, so
            // the button ends pressed either way. Any exception from Dispose is swallowed, and the
            // timer is still cleared below.
            if (firstRead == true)
            {
                try
                {
                    _BasicHandler.Post(() =>{     //改變按鈕文字
                        Resources res = contextBasic.Resources;
                        String str = res.GetString(Resource.String.txt_Read);
                        btn_BasicRead.Text = str;
                        btn_BasicRead.SetBackgroundResource(Resource.Drawable.buttonread_pressed);
                    });
                    s.tmr.Dispose();

                }
                catch
                {

                }
                // Nulling tmr makes OnPause's dispose a no-op. counter is not read anywhere in
                // this class.
                s.tmr = null;
                s.counter = 0;
            }
        }

        private void Btn_BasicRead_Click(object sender, EventArgs e)
        {
            // Request1 is set before the flag is raised, so the send thread starts from the first
            // basic-read request.
            SendAndReadThread.basicReadCmd = SendAndReadThread.sendBasicReadCmd.Request1;

            _BasicProgressDialog.SetMessage(GetString(Resource.String.jc_txt_basicReading));
            _BasicProgressDialog.SetCancelable(false);
            _BasicProgressDialog.Show();
            bBasicReadFlag = true;
            // The dialog cannot be cancelled, so it stays up for the full 8000 ms before the flag
            // is checked.
            _BasicHandler.PostDelayed(() => {
                _BasicProgressDialog.Dismiss();

                Resources r = contextBasic.Resources;
                String str = "";
                if (bBasicReadFlag == false)
                {
                    str = r.GetString(Resource.String.jc_txt_readSuccessed);
                    Toast.MakeText(this, str, ToastLength.Short).Show();
                    txtID.Text = _BasicData[0]._BasicReadID;
                    txtCompany.Text = _BasicData[0]._BasicReadCompenyName;
                    txtModel.Text = _BasicData[0]._BasicReadModelName;
                    txtMachNum.Text = _BasicData[0]._BasicReadMachNumber;

                    //電壓格式轉換
                    if ((_BasicData[0]._BasicReadC09F.Equals("0")) || (_BasicData[0]._BasicReadC09F.Equals("5")) || (_BasicData[0]._BasicReadC09F.Equals("3")))        //新規
                    {
                        // C09F of "0", "5" or "3" converts OLV/ULV with voltage table columns 0
                        // and 1. "1", "2" or "4" uses columns 2 and 3.
                        txtOLV.Text = fc.VoltageConverter(_BasicData[0]._BasicReadOLV.ToString(), fc.getVoltTable(0), fc.getVoltTable(1)) + "V";
                        txtULV.Text = fc.VoltageConverter(_BasicData[0]._BasicReadULV.ToString(), fc.getVoltTable(0), fc.getVoltTable(1)) + "V";
                    }
                    else if ((_BasicData[0]._BasicReadC09F.Equals("1")) || (_BasicData[0]._BasicReadC09F.Equals("2")) || (_BasicData[0]._BasicReadC09F.Equals("4")))     //舊規
                    {
                        // For any other C09F value neither branch runs, and the OLV/ULV text stays
                        // as it was.
                        txtOLV.Text = fc.VoltageConverter(_BasicData[0]._BasicReadOLV.ToString(), fc.getVoltTable(2), fc.getVoltTable(3)) + "V";
                        txtULV.Text = fc.VoltageConverter(_BasicData[0]._BasicReadULV.ToString(), fc.getVoltTable(2), fc.getVoltTable(3)) + "V";
                    }

                    txtOPV.Text = _BasicData[0]._BasicReadOPV;
                    txtUPV.Text = _BasicData[0]._BasicReadUPV;
                    txtOVTT.Text = _BasicData[0]._BasicReadOVTT;
                    txtUVTT.Text = _BasicData[0]._BasicReadUVTT;
                    txtOF.Text = _BasicData[0]._BasicReadOF;
                    txtUF.Text = _BasicData[0]._BasicReadUF;
                    txtOFTT.Text = _BasicData[0]._BasicReadOFTT;
                    txtUFTT.Text = _BasicData[0]._BasicReadUFTT;
                    txtRetryTime.Text = _BasicData[0]._BasicReadRetryTime;
                    txtPVInputMode.Text = _BasicData[0]._BasicReadPVInputMode;
                    // Outside TW, the mode text is mapped to English. Any value other than "獨立",
                    // including an empty one, is shown as "Parallel".
                    if (localLanguage != "TW")
                    {
                        if (txtPVInputMode.Text == "獨立")
                        {
                            txtPVInputMode.Text = "Stand alone";
                        }
                        else
                        {
                            txtPVInputMode.Text = "Parallel";
                        }
                    }
                    txtDSPVer.Text = _BasicData[0]._BasicReadDSPVersion;
                    txtVpset.Text = _BasicData[0]._BasicReadVpset;
                    txtMCUVer.Text = _BasicData[0]._BasicMCUVersion;

                    // Lets the next CheckStatus tick stop the blink timer.
                    firstRead = true;
                }
                else
                {
                    // Resets both the flag and the command so the next press starts a fresh read.
                    bBasicReadFlag = false;
                    SendAndReadThread.basicReadCmd = SendAndReadThread.sendBasicReadCmd.Request1;

                    str = r.GetString(Resource.String.jc_txt_readFailed);
                    Toast.MakeText(this, str, ToastLength.Short).Show();
                }
            }, 8000);//在postDelayed中，可以設置5000來做5000毫秒延遲。
        }

        /// <summary>
        /// Replaces the static list's contents with one entry of empty strings. Index 0 therefore
        /// exists before any read, and data from an earlier visit is discarded.
        /// </summary>
        private void initBasicData()
        {
            _BasicData.Clear();
            _BasicData.Add(new BasicSettingData
            {
                _BasicReadID = "",
                _BasicReadPVInputMode = "",
                _BasicReadCompenyName = "",
                _BasicReadModelName = "",
                _BasicReadMachNumber = "",
                _BasicReadDSPVersion = "",
                _BasicReadC09F = "",
                _BasicReadOPV = "",
                _BasicReadUPV = "",
                _BasicReadOVTT = "",
                _BasicReadUVTT = "",
                _BasicReadOF = "",
                _BasicReadUF = "",
                _BasicReadOFTT = "",
                _BasicReadUFTT = "",
                _BasicReadRetryTime = "",
                _BasicReadVpset = "",

                _BasicMCUVersion = "",
                _BasicLCDVersion = ""
            });
        }
    }
}
