// Stand-in for Xamarin.Android's Android.Bluetooth and Android.Bluetooth.LE, joined to the simulated
// inverters (Inverters.cs). Bluetooth is on at each start; while it is off there is no scanner. Callbacks come on each connection's own thread, as on a phone.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Bluetooth.LE;
using Android.Content;
using StandIn;

namespace Android.Bluetooth
{
    /// <summary>
    /// Only two status values exist in this stub; Android's GattStatus has more, such as
    /// authentication and write-permission errors.
    /// </summary>
    public enum GattStatus { Success = 0, Failure = 257 }

    public enum ProfileState { Disconnected = 0, Connecting = 1, Connected = 2, Disconnecting = 3 }

    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";

        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        readonly BluetoothLeScanner scanner = new BluetoothLeScanner();
        volatile bool enabled = true;

        public bool IsEnabled { get { return enabled; } }

        public BluetoothLeScanner BluetoothLeScanner { get { return enabled ? scanner : null; } }

        /// <summary>
        /// This turns Bluetooth on at once, whereas Android's Enable only starts switching it on
        /// and the state changes later.
        /// </summary>
        public bool Enable() { enabled = true; return true; }

        public bool Disable() { enabled = false; return true; }
    }

    public sealed class BluetoothDevice : Java.Lang.Object
    {
        internal readonly Inverter Inverter;
        internal readonly IList<BluetoothGattService> Services;

        internal BluetoothDevice(Inverter inverter)
        {
            Inverter = inverter;
            var service = new BluetoothGattService(this, inverter.ServiceUuid);
            foreach (var uuid in inverter.CharacteristicUuids) service.Characteristics.Add(new BluetoothGattCharacteristic(service, uuid));
            Services = new List<BluetoothGattService> { service };
        }

        public string Address { get { return Inverter.Address; } }

        /// <summary>
        /// The context and autoConnect are ignored here, and the connection always succeeds about
        /// 20 ms later; on Android a connection attempt can fail.
        /// </summary>
        public BluetoothGatt ConnectGatt(Context context, bool autoConnect, BluetoothGattCallback callback)
        {
            var gatt = new BluetoothGatt(this, callback);
            gatt.Post(() => { gatt.Connected = true; callback.OnConnectionStateChange(gatt, GattStatus.Success, ProfileState.Connected); });
            return gatt;
        }
    }

    public abstract class BluetoothGattCallback : Java.Lang.Object
    {
        public virtual void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState) { }
        public virtual void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status) { }
        public virtual void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status) { }
        public virtual void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status) { }
        public virtual void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic) { }
    }

    public sealed class BluetoothGatt : Java.Lang.Object
    {
        readonly BluetoothGattCallback callback;
        readonly BlockingCollection<Action> binder = new BlockingCollection<Action>();
        readonly List<BluetoothGattService> services = new List<BluetoothGattService>();
        internal volatile bool Connected;

        internal BluetoothGatt(BluetoothDevice device, BluetoothGattCallback callback)
        {
            Device = device;
            this.callback = callback;
            new Thread(() => { foreach (var action in binder.GetConsumingEnumerable()) action(); }) { Name = "Binder " + device.Address, IsBackground = true }.Start();
        }

        internal void Post(Action action)
        {
            binder.Add(() =>
            {
                Thread.Sleep(20);
                try { action(); }
                catch (Exception e) { Host.Crash(e); }
            });
        }

        public BluetoothDevice Device { get; }

        public IList<BluetoothGattService> Services { get { lock (services) return services.ToList(); } }

        public bool DiscoverServices()
        {
            if (!Connected) return false;
            Post(() => { lock (services) { services.Clear(); services.AddRange(Device.Services); } callback.OnServicesDiscovered(this, GattStatus.Success); });
            return true;
        }

        bool Owns(BluetoothGattCharacteristic characteristic) { return characteristic != null && characteristic.Service.Device == Device; }

        public bool SetCharacteristicNotification(BluetoothGattCharacteristic characteristic, bool enable)
        {
            if (!Owns(characteristic)) return false;
            characteristic.Notifying = enable;
            return true;
        }

        /// <summary>
        /// No OnDescriptorWrite callback follows here, unlike Android, and only the exact value 01
        /// 00 counts as subscribing.
        /// </summary>
        public bool WriteDescriptor(BluetoothGattDescriptor descriptor)
        {
            if (!Connected || !Owns(descriptor.Characteristic)) return false;
            var value = descriptor.GetValue();
            descriptor.Characteristic.Subscribed = value.Length == 2 && value[0] == 1 && value[1] == 0;
            return true;
        }

        /// <summary>Sends the characteristic's value to the inverter; its answer comes back as a notification.</summary>
        public bool WriteCharacteristic(BluetoothGattCharacteristic characteristic)
        {
            if (!Connected || !Owns(characteristic)) return false;
            var frame = characteristic.GetValue();
            Post(() =>
            {
                callback.OnCharacteristicWrite(this, characteristic, GattStatus.Success);
                var reply = Device.Inverter.Handle(frame);
                var notify = Device.Services[0].Characteristics.Last();
                if (reply != null && Connected && notify.Notifying && notify.Subscribed)
                {
                    notify.SetValue(reply);
                    callback.OnCharacteristicChanged(this, notify);
                }
            });
            return true;
        }

        public void Disconnect()
        {
            if (!Connected) return;
            Connected = false;
            foreach (var characteristic in Device.Services[0].Characteristics) characteristic.Notifying = characteristic.Subscribed = false;
            Post(() => callback.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Disconnected));
        }
    }

    public sealed class BluetoothGattService : Java.Lang.Object
    {
        internal readonly BluetoothDevice Device;

        internal BluetoothGattService(BluetoothDevice device, string uuid) { Device = device; Uuid = Java.Util.UUID.FromString(uuid); }

        public Java.Util.UUID Uuid { get; }

        public IList<BluetoothGattCharacteristic> Characteristics { get; } = new List<BluetoothGattCharacteristic>();
    }

    public sealed class BluetoothGattCharacteristic : Java.Lang.Object
    {
        internal readonly BluetoothGattService Service;
        internal volatile bool Notifying, Subscribed;
        byte[] value = new byte[0];

        internal BluetoothGattCharacteristic(BluetoothGattService service, string uuid)
        {
            Service = service;
            Uuid = Java.Util.UUID.FromString(uuid);
            Descriptors = new List<BluetoothGattDescriptor> { new BluetoothGattDescriptor(this, "00002902-0000-1000-8000-00805f9b34fb") };
        }

        public Java.Util.UUID Uuid { get; }

        public IList<BluetoothGattDescriptor> Descriptors { get; }

        public BluetoothGattDescriptor GetDescriptor(Java.Util.UUID uuid) { return Descriptors.FirstOrDefault(d => d.Uuid.Equals(uuid)); }

        public bool SetValue(byte[] value) { this.value = (byte[])value.Clone(); return true; }

        public byte[] GetValue() { return (byte[])value.Clone(); }
    }

    public sealed class BluetoothGattDescriptor : Java.Lang.Object
    {
        internal readonly BluetoothGattCharacteristic Characteristic;
        byte[] value = new byte[0];

        internal BluetoothGattDescriptor(BluetoothGattCharacteristic characteristic, string uuid) { Characteristic = characteristic; Uuid = Java.Util.UUID.FromString(uuid); }

        public static IList<byte> EnableNotificationValue { get { return new byte[] { 0x01, 0x00 }; } }

        public Java.Util.UUID Uuid { get; }

        public bool SetValue(byte[] value) { this.value = (byte[])value.Clone(); return true; }

        public byte[] GetValue() { return (byte[])value.Clone(); }
    }
}

namespace Android.Bluetooth.LE
{
    [Flags]
    public enum ScanCallbackType { AllMatches = 1, FirstMatch = 2, MatchLost = 4 }

    public abstract class ScanCallback : Java.Lang.Object
    {
        public virtual void OnScanResult(ScanCallbackType callbackType, ScanResult result) { }
    }

    public sealed class ScanRecord : Java.Lang.Object
    {
        internal ScanRecord(string deviceName) { DeviceName = deviceName; }
        public string DeviceName { get; }
    }

    public sealed class ScanResult : Java.Lang.Object
    {
        internal ScanResult(BluetoothDevice device) { Device = device; ScanRecord = new ScanRecord(device.Inverter.Name); }
        public BluetoothDevice Device { get; }
        public ScanRecord ScanRecord { get; }
    }

    /// <summary>Reports every device in range about three times a second, on a thread of its own, until stopped.</summary>
    public sealed class BluetoothLeScanner : Java.Lang.Object
    {
        readonly Dictionary<ScanCallback, CancellationTokenSource> scans = new Dictionary<ScanCallback, CancellationTokenSource>();

        public void StartScan(ScanCallback callback)
        {
            var stop = new CancellationTokenSource();
            // Starting a scan again with the same callback silently restarts it here, whereas
            // Android reports an already-started scan failure to the callback.
            lock (scans) { StopScan(callback); scans[callback] = stop; }
            new Thread(() =>
            {
                while (!stop.Token.WaitHandle.WaitOne(300))
                    foreach (var inverter in Inverters.InRange)
                    {
                        if (stop.IsCancellationRequested) return;
                        try { callback.OnScanResult(ScanCallbackType.AllMatches, new ScanResult(inverter.Device)); }
                        catch (Exception e) { Host.Crash(e); }
                    }
            }) { Name = "BLE scan", IsBackground = true }.Start();
        }

        public void StopScan(ScanCallback callback)
        {
            lock (scans)
                if (scans.TryGetValue(callback, out var stop)) { stop.Cancel(); scans.Remove(callback); }
        }
    }
}
