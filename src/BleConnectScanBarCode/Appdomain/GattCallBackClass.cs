/*
 * Handles Bluetooth LE GATT callbacks for a link to an inverter. On connect it starts service
 * discovery, picks the notify and write characteristics from a recognised service, enables
 * notifications and starts a one-second timer. That timer polls the device for its ID and then its
 * type. Data arriving by read or notification is checked with JbusTool.DataCheck and passed to
 * SendAndReadThread.readBleData. State is shared through static flags: CheckStatus chooses
 * requests from readInvIDFlag, readInvTypeFlag and id0Flag, and once the type is known it opens
 * the measurement screen and starts the send thread; on disconnect, inital tears down screens, the
 * send thread and the request state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;
using bluetoothTest.Model;
using PVSettingSoft7k2;
using SolarSettingTools_2.Function;

namespace BleConnectScanBarCode.Appdomain
{
    public class GattCallBackClass : BluetoothGattCallback
    {
        /// <summary>
        /// Guards the start of the polling timer: OnServicesDiscovered starts the timer only while
        /// this is true and clears it at once, so a second discovery does not start a second timer;
        /// nothing in this class sets it back to true.
        /// </summary>
        public static bool bSwitchXml = true;
        /// <summary>
        /// Picks which request CheckStatus sends: false sends the ID request and true sends the
        /// type request; CheckStatus and inital clear it.
        /// </summary>
        public static bool readInvIDFlag = false;
        /// <summary>
        /// This flag and sendinvTypeFlag are set after each ID or type request is sent; nothing in
        /// this class reads them.
        /// </summary>
        public static bool sendinvIDFlag = false;
        public static bool readInvTypeFlag = false;
        public static bool sendinvTypeFlag = false;
        /// <summary>
        /// When true, CheckStatus stops polling on its next tick and reports the device as
        /// unusable; it is cleared there and in inital.
        /// </summary>
        public static bool id0Flag = false;
        /// <summary>
        /// Set on each Connected event; OnServicesDiscovered reads the service list through this
        /// field rather than its own parameter.
        /// </summary>
        private BluetoothGatt gatt;
        private BluetoothDevice device;
        /// <summary>
        /// service1 holds a service matched by the NORDIC UUID and service2 one matched by
        /// MicroChip; both are reset for each service in the discovery loop.
        /// </summary>
        private BluetoothGattService service1;
        private BluetoothGattService service2;

        public static byte slaveNumber = 255;
        /// <summary>
        /// Used to enable notifications and write the descriptor; it is not assigned in this class,
        /// so it must be set before discovery ends, since a null here throws and the catch
        /// disconnects.
        /// </summary>
        public static BluetoothGatt mBluetoothGatt;
        public static BluetoothGatt mBluetoothGatt_N_write;
        /// <summary>
        /// Only notifications from this characteristic are accepted in OnCharacteristicChanged; the
        /// _N_write one is the write characteristic and is null for the MicroChip service.
        /// </summary>
        public static BluetoothGattCharacteristic mGattCharacteristic;
        public static BluetoothGattCharacteristic mGattCharacteristic_N_write;

        public enum machType { none, _7k200, _55k};
        /// <summary>
        /// Chooses which measurement activity CheckStatus opens; inital sets it to none, and with
        /// none no activity opens but the send thread still starts.
        /// </summary>
        public static machType Machine_Type = machType._7k200;

        /// <summary>
        /// Set before the disconnect teardown runs; inital clears it again at its end, and a
        /// requested Connected event clears it too.
        /// </summary>
        bool disconnMsgFlag;

        public override void OnConnectionStateChange(BluetoothGatt gatt, [GeneratedEnum] GattStatus status, [GeneratedEnum] ProfileState newState)
        {
            base.OnConnectionStateChange(gatt, status, newState);

            switch (newState)
            {
                case ProfileState.Connected:
                    this.gatt = gatt;
                    device = gatt.Device;
                    // Discovery starts only when MainActivity asked for this connection; the
                    // request flag is consumed, so a later Connected event without a new request
                    // only records gatt and device.
                    if (MainActivity.connectAction)
                    {
                        disconnMsgFlag = false;
                        MainActivity.connectAction = false;
                        this.gatt.DiscoverServices();
                    }
                    break;
                case ProfileState.Disconnected:
                    if (!disconnMsgFlag)
                    {
                        disconnMsgFlag = true;
                        MainActivity._MainProgressDialogDissmis();

                        MainActivity.ToastDelegate t = new MainActivity.ToastDelegate(MainActivity.toastMethod);
                        String text = MainActivity.contextBle.Resources.GetString(Resource.String.DisconnectString);
                        t(String.Format(text));
                        
                        // Resets screens, thread and request state so the next connection starts
                        // again from the ID request.
                        inital();
                    }
                    break;

                default:
                    break;

            }
        }

        public override void OnServicesDiscovered(BluetoothGatt gatt, [GeneratedEnum] GattStatus status)
        {
            base.OnServicesDiscovered(gatt, status);

            try
            {
                //特性存在service.Characteristics集合里面，可遍历这个集合查看。
                IList<BluetoothGattService> services = this.gatt.Services;

                // service1 and service2 are cleared for each service, so a match acts only on the
                // current service; a second matching service would repeat the setup with its own
                // characteristics.
                foreach (BluetoothGattService service in services)
                {
                    service1 = null;
                    service2 = null;
                    if (service.Uuid.MostSignificantBits == (long)BLE_UUID.uuid.NORDIC)//7200
                    {
                        service1 = service;
                        MainActivity.isConnected = true;
                    }
                    else if (service.Uuid.MostSignificantBits == (long)BLE_UUID.uuid.MicroChip)//550TLG
                    {
                        service2 = service;
                        MainActivity.isConnected = true;
                    }

                    if (service1 != null || service2 != null)
                    {
                        if (service1 != null)
                        {
                            // For the NORDIC service the first characteristic is written to and
                            // the second notifies; for MicroChip only the first is used, as the
                            // notify one, with no separate write characteristic.
                            mGattCharacteristic_N_write = service1.Characteristics[0];
                            mGattCharacteristic = service1.Characteristics[1];
                        }
                        else if (service2 != null)
                        {
                            mGattCharacteristic_N_write = null;
                            mGattCharacteristic = service2.Characteristics[0];
                        }
                        mBluetoothGatt.SetCharacteristicNotification(mGattCharacteristic, true);

                        // 通知使能  
                        BluetoothGattDescriptor descriptor = mGattCharacteristic.GetDescriptor(mGattCharacteristic.Descriptors[0].Uuid);

                        if (descriptor != null)
                        {
                            // Writing EnableNotificationValue to the descriptor makes the device
                            // send notifications; SetCharacteristicNotification only enables them
                            // on the phone side.
                            byte[] data = BluetoothGattDescriptor.EnableNotificationValue.ToArray();
                            descriptor.SetValue(data);
                            mBluetoothGatt.WriteDescriptor(descriptor);

                            if (bSwitchXml)
                            {
                                bSwitchXml = false;

                                TimerExampleState tes = new TimerExampleState();
                                TimerCallback tc = new TimerCallback(CheckStatus);
                                // Fires CheckStatus at once and then every 1000 ms; the state
                                // object carries the tick counter and, once assigned below, the
                                // timer, so CheckStatus can dispose it.
                                Timer tmr = new Timer(tc, tes, 0, 1000);

                                tes.tmr = tmr;

                                
                            }
                        }
                    }
                }
            }catch{ gatt.Disconnect(); }

           
        }

        public override void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, [GeneratedEnum] GattStatus status)
        {
            base.OnCharacteristicWrite(gatt, characteristic, status);
        }

        public override void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, [GeneratedEnum] GattStatus status)
        {
            base.OnCharacteristicRead(gatt, characteristic, status);
            // Only frames that pass JbusTool.DataCheck reach the reader; others are dropped.
            if (JbusTool.DataCheck(characteristic.GetValue()))
            {
                SendAndReadThread.readBleData(characteristic.GetValue());
            }
        }

        public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {
            base.OnCharacteristicChanged(gatt, characteristic);

            // Notifications from any other characteristic, or ones that fail the check, are
            // ignored.
            if (mGattCharacteristic.Equals(characteristic) && JbusTool.DataCheck(characteristic.GetValue()))
            {
               
                SendAndReadThread.readBleData(characteristic.GetValue());

            }
        }


        /// <summary>
        /// Runs on a timer thread once per second. It sends the ID request until readInvIDFlag is
        /// set, then the type request, until readInvTypeFlag is set or 20 ticks pass. Example: with
        /// the first tick at 0 ms, the counter reaches 20 on the tick at about 19 s, so the device
        /// gets about 20 requests before polling stops.
        /// </summary>
        private void CheckStatus(object state)
        {
            TimerExampleState tes = (TimerExampleState)state;
            tes.counter++;

            if (!id0Flag)
            {
                if (!readInvIDFlag)
                {
                    SendDataTools.sendInverterIDCode();
                    sendinvIDFlag = true;
                }
                else
                {
                    SendDataTools.sendInverterTypeCode();
                    sendinvTypeFlag = true;
                }

                // Once the type is known, the matching measurement screen opens with SingleTop,
                // the send thread starts and the timer is disposed; the counter is forced to 20 so
                // the cleanup block below also runs.
                if (readInvTypeFlag)
                {
                    readInvTypeFlag = false;

                    if (Machine_Type == machType._7k200)
                    {
                        Intent intent = new Intent(MainActivity.contextBle, typeof(PVSettingSoft7k2.measureActivity));
                        intent.SetFlags(ActivityFlags.SingleTop);
                        MainActivity.contextBle.StartActivity(intent);
                    }
                    else if (Machine_Type == machType._55k)
                    {
                        Intent intent = new Intent(MainActivity.contextBle, typeof(PVSettingSoft7k2.MeasureActivity_55K_LV2));
                        intent.SetFlags(ActivityFlags.SingleTop);
                        MainActivity.contextBle.StartActivity(intent);
                    }
                    SendAndReadThread.sendThread = new Thread(new ThreadStart(SendAndReadThread.sendBleData));
                    SendAndReadThread.sendThread.Start();                       

                    try
                    {
                        tes.tmr.Dispose();
                    }
                    catch { }
                    tes.tmr = null;
                    readInvIDFlag = false;
                    
                    tes.counter = 20;
                }
            }
            else
            {
                // An ID-zero result ends polling on this tick by forcing the counter to its limit.
                tes.counter = 20;
            }

            // Cleanup runs on the 20th tick or when forced; exceptions inside are swallowed, so
            // the two resets after the try still run.
            if (tes.counter >= 20)
            {
                try
                {
                    tes.tmr.Dispose();
                    // With id0Flag set, the progress dialog closes, the link is marked unconnected
                    // and the user is told the device cannot be used.
                    if (id0Flag)
                    {
                        MainActivity._MainProgressDialogDissmis();

                        id0Flag = false;
                        MainActivity.isConnected = false;
                        MainActivity.toastMethod(MainActivity.contextBle.Resources.GetString(Resource.String.disability));
                    }

                }
                catch { }

                tes.tmr = null;
                // Clearing this makes the next polling run start again from the ID request.
                readInvIDFlag = false;
            }
        }


        /// <summary>
        /// Aborts the send thread if it is running, finishes each listed screen still open through
        /// its static context and clears that context, then resets the read and write flags and
        /// each command sequence.
        /// </summary>
        private void inital()
        {
            if (SendAndReadThread.sendThread != null && SendAndReadThread.sendThread.IsAlive)
            {
                SendAndReadThread.sendThread.Abort();
            }

            if (measureActivity.contextMeasure != null)
            {
                ((Activity)measureActivity.contextMeasure).Finish();
                measureActivity.contextMeasure = null;
            }

            if (MeasureActivity_55K_LV2.contextMeasure != null)
            {
                ((Activity)MeasureActivity_55K_LV2.contextMeasure).Finish();
                MeasureActivity_55K_LV2.contextMeasure = null;
            }

            if (MenuActivity.contextMenu != null)
            {
                MenuActivity.contextMenu.Finish();
                MenuActivity.contextMenu = null;
            }

            if (AlarmErrorActivity.contextAlEr != null)
            {
                ((Activity)AlarmErrorActivity.contextAlEr).Finish();
                AlarmErrorActivity.contextAlEr = null;
            }

            if (BasicActivity.contextBasic != null)
            {
                ((Activity)BasicActivity.contextBasic).Finish();
                BasicActivity.contextBasic = null;
            }

            if (CountryActivity.contextCountry != null)
            {
                ((Activity)CountryActivity.contextCountry).Finish();
                CountryActivity.contextCountry = null;
            }

            if (AdvancedActivity.contextAdv != null)
            {
                ((Activity)AdvancedActivity.contextAdv).Finish();
                AdvancedActivity.contextAdv = null;
            }

            MainActivity.isConnected = false;
            SendAndReadThread.READ = false;

            SendAndReadThread.countryWriteFlag = false;
            measureActivity.measureFlag = false;
            SendAndReadThread.measureReqCount = 0;

            AlarmErrorActivity.bAlarmRead = false;
            AlarmErrorActivity.bErrorRead = false;

            MenuActivity._AdvAutoOffsetFlag = false;

            // Each command sequence goes back to its first request or write, so a new session
            // starts its exchanges from the beginning.
            SendAndReadThread.basicReadCmd = SendAndReadThread.sendBasicReadCmd.Request1;
            BasicActivity.bBasicReadFlag = false;
            SendAndReadThread.countryReadCmd = SendAndReadThread.sendCountryReadCmd.Request1;
            SendAndReadThread.counteyWriteCmd = SendAndReadThread.sendCountryWriteCmd.Write1;
            CountryActivity._CountryReadFlag = false;
            CountryActivity._CountryWriteFlag = false;

            SendAndReadThread.advReadCmd = SendAndReadThread.sendAdvReadCmd.Request1;
            SendAndReadThread.advWriteCmd = SendAndReadThread.sendAdvWriteCmd.Write1;
            AdvancedActivity._AdvReadFlag = false;
            AdvancedActivity._AdvWriteFlag = false;

            id0Flag = false;
            disconnMsgFlag = false;
            Machine_Type = machType.none;
        }
    }


    /// <summary>
    /// Shared between OnServicesDiscovered and CheckStatus: counter counts ticks toward the limit
    /// of 20, and tmr lets the callback dispose its own timer.
    /// </summary>
    class TimerExampleState
    {
        public int counter;
        public Timer tmr;
    }


}
