/*
 * Scans for Bluetooth LE devices for five seconds at a time, lists every named device found, and
 * opens a GATT connection to the one the user taps. MainActivity owns three parallel lists
 * (addresses, devices, names) and passes those same list instances to BleScan. BleScan appends to
 * all three for each new device and posts a list refresh through the shared Handler. A tap then
 * indexes the device list by row position, so the three lists must stay aligned. The static
 * handler, contextBle and _ProgressDialog let other classes show toasts and close the connecting
 * dialog on the UI thread. At start it also asks for Bluetooth to be on and for location to be
 * enabled and permitted.
 */
using Android.App;
using Android.Content;
using Android.Bluetooth;
using Android.Widget;
using Android.OS;
using System;
using System.Collections.Generic;
using Android.Bluetooth.LE;
using Android.Content.PM;
using Android.Runtime;
using Java.Lang;
using SolarSettingTools_2.Function;
using PVSettingSoft7k2.Appdomain;
using BleConnectScanBarCode.Appdomain;
using PVSettingSoft7k2.Model;

namespace PVSettingSoft7k2
{
    [Activity(Label = "@string/app_name", MainLauncher = true, Icon = "@drawable/PVIcon01", Theme = "@android:style/Theme.Black.NoTitleBar.Fullscreen", ScreenOrientation = ScreenOrientation.UserPortrait)]
    public class MainActivity : Activity
    {
        Button btn_Search;
        ListView list_Device;
        TextView txt_Version;
        BluetoothAdapter _bleAdapter;
        BleListAdapter _listAdapter;
        /// <summary>
        /// Time of the last accepted device tap. It starts at construction, so taps within the
        /// first second after the activity is created are ignored.
        /// </summary>
        long _ItemOneClickTime = JavaSystem.CurrentTimeMillis();
        /// <summary>
        /// Start of the current three-second window for counting taps on the version text.
        /// </summary>
        long _PermissionCount = JavaSystem.CurrentTimeMillis();
        BluetoothDevice _bleDevice;
        /// <summary>
        /// Kept in step: entry i of scanDeviceList, listDeviceName and bleAddressList all describe
        /// the same device, and the list adapter draws row i from the first two.
        /// </summary>
        readonly List<BluetoothDevice> scanDeviceList = new List<BluetoothDevice>();
        readonly List<string> bleAddressList = new List<string>();
        readonly List<string> listDeviceName = new List<string>();

        public delegate void ToastDelegate(string msg);
        /// <summary>
        /// Created in findViews; toastMethod and _MainProgressDialogDissmis post through it, so an
        /// instance of this activity must have been created before either is called.
        /// </summary>
        static Handler handler;
        /// <summary>
        /// Set to true once the search button starts a scan; OnPause uses it to decide whether to
        /// stop scanning.
        /// </summary>
        bool mScanStatus;
        public static Context contextBle;
        

        public static bool isConnected;                                   //是否有連線
        public static byte[] _CheckData;
        int passwordCount;
        public static ProgressDialog _ProgressDialog;
        /// <summary>
        /// Set when a device tap shows the connecting dialog, so OnPause dismisses the dialog only
        /// in that case.
        /// </summary>
        bool bProgressFlag = false;
        public static bool connectAction = false;
        private BluetoothLeScanner bluetoothLeScanner;  // 获取扫描对象,扫描1
        
        private BleScan bleScanCallback;   // 扫描结果回调函数            扫描2


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Stores the country part of the current locale for other code to read as the display
            // language; OnRestart refreshes it.
            AppUtility.localLanguage = this.Resources.Configuration.Locale.Country;
            System.Console.WriteLine($"{DateTime.Now} MainActivity OnCreate 當前語系 AppUtility.localLanguage={AppUtility.localLanguage}");
            System.Console.WriteLine($"{DateTime.Now} MainActivity OnCreate AppUtility.Permissions={AppUtility.Permissions}");

            // Set our view from the "main" layout resource
            SetContentView(Resource.Layout.Main);

            // 获取扫描对象
            bluetoothLeScanner = BluetoothAdapter.DefaultAdapter?.BluetoothLeScanner; 

            // Initialize Button
            findViews();
            contextBle = this;
            _bleAdapter = BluetoothAdapter.DefaultAdapter;
            // No default adapter means the device has no Bluetooth, so the activity closes.
            if (_bleAdapter == null)
            {
                //device not supported BLE 
                Finish();
            }
            else
            {
                if (!_bleAdapter.IsEnabled)
                {
                    //若BleAdapter為off 則要求開啟bluetooth
                    Intent _enableBtInt = new Intent(BluetoothAdapter.ActionRequestEnable);

                    // Asks the user to turn Bluetooth on, using request code 2, the same code the
                    // search button uses when the scanner is still unavailable.
                    StartActivityForResult(_enableBtInt, 2);


                    // Read again after the request; the search button also re-reads the scanner
                    // before every scan.
                    bluetoothLeScanner = BluetoothAdapter.DefaultAdapter.BluetoothLeScanner;

                }

                
               

            }

            // 定位開啟
            isOpenGPS();
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Stops a scan that may still be running, so results stop arriving while the activity
            // is in the background.
            if (mScanStatus)
                bluetoothLeScanner.StopScan(bleScanCallback);
            if (bProgressFlag)
            {
                _ProgressDialog.Dismiss();
                bProgressFlag = false;
            }
        }
        void findViews()
        {
            _ProgressDialog = new ProgressDialog(this);
            btn_Search = this.FindViewById<Button>(Resource.Id.btsearch);
            list_Device = this.FindViewById<ListView>(Resource.Id.listdevice);
            txt_Version = this.FindViewById<TextView>(Resource.Id.txt_Version);
            // Hidden entry to PermissionsActivity: ten taps within one three-second window open
            // it. Example: taps every 0.3 s from 0.0 s to 2.7 s reach ten before the window ends.
            // A tap 3 s or more after the window started resets the count to zero, restarts the
            // window, and is then counted as the first tap.
            txt_Version.Click += (e, i) =>
            {
                if ((JavaSystem.CurrentTimeMillis() - _PermissionCount) >= 3000)
                {
                    passwordCount = 0;
                    _PermissionCount = JavaSystem.CurrentTimeMillis();
                }

                passwordCount++;

                if (passwordCount >= 10)
                {
                    Intent _Permissions = new Intent(contextBle, typeof(PermissionsActivity));
                    _Permissions.SetFlags(ActivityFlags.SingleTop);
                    contextBle.StartActivity(_Permissions);
                    // The window and count restart here, so another ten quick taps are needed to
                    // open the screen again.
                    _PermissionCount = JavaSystem.CurrentTimeMillis();
                    passwordCount = 0;
                }
            };
            handler = new Handler();
            btn_Search.Click += Btn_Search_Click;
            _listAdapter = new BleListAdapter(this, scanDeviceList, listDeviceName);
            list_Device.Adapter = _listAdapter;
            list_Device.ItemClick += List_Device_ItemClick;
            // The callback gets the same list, adapter and handler instances, so its additions
            // show up directly in this activity's list.
            bleScanCallback = new BleScan(bleAddressList, scanDeviceList, handler, _listAdapter, listDeviceName);
        }

        void isOpenGPS()
        {
            Android.Locations.LocationManager locationManager = (Android.Locations.LocationManager)GetSystemService(Context.LocationService);
            bool gpsEnabled = locationManager.IsProviderEnabled(Android.Locations.LocationManager.GpsProvider);
            bool networkEnabled = locationManager.IsProviderEnabled(Android.Locations.LocationManager.NetworkProvider);
            // Either provider being on counts as location enabled; only then is the runtime
            // location permission checked.
            if (gpsEnabled || networkEnabled)
            {
                System.Console.WriteLine("定位開啟");
                if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation) != Android.Content.PM.Permission.Granted)
                {
                    // If the user declined before, a dialog explains the need before asking again,
                    // and choosing cancel closes the activity. Otherwise the request for both
                    // location permissions goes out at once with request code 100.
                    if (Android.Support.V4.App.ActivityCompat.ShouldShowRequestPermissionRationale(this, Android.Manifest.Permission.AccessCoarseLocation))
                    {
                        new AlertDialog.Builder(this).SetMessage("變流器設定軟體需開啟定位權限")
                            .SetPositiveButton("OK", (sender, e) =>
                            {
                                Android.Support.V4.App.ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.AccessFineLocation }, 100);
                            }
                            ).SetNegativeButton("取消", (sender, e) =>
                            {
                                Finish();
                            }).Show();
                    }
                    else // 第二步 插入權限申請代碼 第三個參數就是要獲取的權限
                        Android.Support.V4.App.ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.AccessCoarseLocation, Android.Manifest.Permission.AccessFineLocation }, 100);
                                        }
            }
            else
            {
                System.Console.WriteLine("定位關閉");
                // With location off, a broadcast is sent to the system settings widget and the
                // location settings page is opened for the user.
                Intent gpsintent = new Intent();
                gpsintent.SetClassName("com.android.settings", "com.android.settings.widget.SettingsAppWidgetProvider");
                gpsintent.AddCategory("android.intent.category.ALTERNATIVE");
                gpsintent.SetData(Android.Net.Uri.Parse("custom:3"));
                try
                {
                    PendingIntent.GetBroadcast(this, 0, gpsintent, 0).Send();
                    Intent intent = new Intent("android.settings.LOCATION_SOURCE_SETTINGS");//设置打开提供者服务设置页面
                    this.StartActivity(intent);
                }
                catch (PendingIntent.CanceledException)
                {
                    System.Console.WriteLine("錯誤");
                }
            }
        }
        private void List_Device_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // A tap within 999 ms of the last accepted one is ignored, so a quick double tap does
            // not start two connections.
            if ((JavaSystem.CurrentTimeMillis() - _ItemOneClickTime) > 999)
            {
                connectAction = true;
                GattCallBackClass.bSwitchXml = true;
                _ItemOneClickTime = JavaSystem.CurrentTimeMillis();
                bluetoothLeScanner.StopScan(bleScanCallback);   // 停止扫描
                // e.Position indexes scanDeviceList directly, which relies on the lists staying in
                // step with the adapter rows.
                _bleDevice = scanDeviceList[e.Position];

                // Connection events go to a new GattCallBackClass. The returned gatt object is
                // kept in its static field for other screens to use. autoConnect is false, so
                // Android attempts a direct connection.
                GattCallBackClass.mBluetoothGatt = _bleDevice.ConnectGatt(this, false, new GattCallBackClass());//回傳 BluetoothGatt

                _ProgressDialog.SetMessage(GetString(Resource.String.connectMessage));
                // The user cannot cancel the dialog; it is closed by _MainProgressDialogDissmis or
                // OnPause.
                _ProgressDialog.SetCancelable(false);
                _ProgressDialog.Show();
                bProgressFlag = true;
            }
        }

        private void Btn_Search_Click(object sender, EventArgs e)
        {
            
            // A new search first drops any current connection and aborts the background send
            // thread if it is still running.
            if (isConnected)
            {
                GattCallBackClass.mBluetoothGatt.Disconnect();
                if (SendAndReadThread.sendThread != null)
                {
                    if (SendAndReadThread.sendThread.IsAlive)
                        SendAndReadThread.sendThread.Abort();
                }
            }
            // All three lists are cleared together to keep them aligned; the adapter is then
            // notified so the old rows disappear.
            bleAddressList.Clear();
            scanDeviceList.Clear();
            listDeviceName.Clear();
            // Re-read each time because Bluetooth may have been turned on after OnCreate; a null
            // scanner is treated as Bluetooth still being off.
            bluetoothLeScanner = BluetoothAdapter.DefaultAdapter.BluetoothLeScanner;
            _listAdapter.NotifyDataSetChanged();
            if (bluetoothLeScanner == null)
            {
                //藍牙未開啟，再次要求開啟bluetooth
                StartActivityForResult(new Intent(BluetoothAdapter.ActionRequestEnable), 2);
                mScanStatus = false;
                return;
            }

            //中間只要記錄搜尋5秒而已
            bluetoothLeScanner.StartScan(bleScanCallback);   // 开始扫描 
            btn_Search.Enabled = false;
            list_Device.Enabled = false;
            list_Device.SetBackgroundColor(Android.Graphics.Color.ParseColor("#FF7A6E6E"));

            Toast.MakeText(this, Resource.String.connectSearch, ToastLength.Short).Show();

            mScanStatus = true;
            // After 5000 ms the scan stops and the button and list become usable again. Until then
            // the list is greyed out and disabled while results come in.
            handler.PostDelayed(() =>
            {
                bluetoothLeScanner.StopScan(bleScanCallback);   // 停止扫描
                btn_Search.Enabled = true;
                list_Device.Enabled = true;
                list_Device.SetBackgroundColor(Android.Graphics.Color.White);
            }, 5000);
            System.Console.WriteLine(bleAddressList.Count.ToString() + " ---");
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            AppUtility.localLanguage = this.Resources.Configuration.Locale.Country;
            System.Console.WriteLine($"{DateTime.Now} MainActivity OnRestart 當前語系 AppUtility.localLanguage={AppUtility.localLanguage}");
            // Results from before the activity was stopped are cleared, so the user must search
            // again.
            bleAddressList.Clear();
            scanDeviceList.Clear();
            listDeviceName.Clear();
            _listAdapter.NotifyDataSetChanged();
        }

        public static void toastMethod(string msg)
        {
            // Posts to the handler's thread, so callers on other threads can show a toast.
            handler.Post(() =>
            {
                Toast.MakeText(contextBle, msg, ToastLength.Short).Show();
            });
        }

        /*
         * 双方连接后才构建奖对话框进行更新操作，若对话框还没有关闭，
         * 也就是说进度条还没有更新完成，再次执行更新
         *（UI操作不能放在线程中执行，因为线程是在后台执行）
         *发送数据完成，对话框消失,inverter发出接收成功后触发
        */
        /// <summary>
        ///當後台傳送完成，將進度條restart background ui訊息傳到main activity中再通知進度條消失並依現在頁面顯示訊息
        /// </summary>
        public static void _MainProgressDialogDissmis()
        {
            // Posted to the handler's thread; any exception while checking or dismissing the
            // dialog is swallowed.
            handler.Post(() => {
                try
                {
                    if (_ProgressDialog.IsShowing)
                    {
                        _ProgressDialog.Dismiss();
                    }

                }
                catch { }

            });
        }
    }

    //扫描2
    public class BleScan : ScanCallback
    {
        /// <summary>
        /// These fields hold the same instances MainActivity passes in, so adding to them here
        /// updates its data directly.
        /// </summary>
        readonly List<string> bleAddressList;
        readonly List<BluetoothDevice> scanDeviceList;
        readonly Handler handler;
        readonly BleListAdapter _listAdapter;
        readonly List<string> listDeviceName;

        public BleScan(List<string> bleAddressList, List<BluetoothDevice> scanDeviceList, Handler handler, BleListAdapter _listAdapter, List<string> listDeviceName)
        {
            this.bleAddressList = bleAddressList;
            this.scanDeviceList = scanDeviceList;
            this.handler = handler;
            this._listAdapter = _listAdapter;
            this.listDeviceName = listDeviceName;
        }

        public override void OnScanResult([GeneratedEnum] ScanCallbackType callbackType, ScanResult result) // 返回一个 ScanResult 列表，每个对象都可以拿到蓝牙设备
        {
            var device = result.Device;  // 蓝牙设备
            // 过滤已添加蓝牙设备  防止进入这个地方后会一直扫描加载 result.ScanRecord.DeviceName == null
            if (!bleAddressList.Contains(device.Address) && result.ScanRecord.DeviceName != null)
            {
                bleAddressList.Add(device.Address);
                scanDeviceList.Add(device);
                listDeviceName.Add(result.ScanRecord.DeviceName);
                // The refresh goes through the handler that MainActivity created in findViews.
                handler.Post(() =>
                {
                    _listAdapter.NotifyDataSetChanged();
                });
            }
        }
    }
}
