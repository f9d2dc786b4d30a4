/*
 * Shows Bluetooth devices in a list view with one row per entry. Each row takes its name from
 * nameList and its address from the device at the same position in deviceList. Both lists are held
 * by reference, so later changes the caller makes to them are seen by Count and GetView.
 */
using System.Collections.Generic;
using Android.Bluetooth;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace PVSettingSoft7k2.Appdomain
{
    public class BleListAdapter : BaseAdapter
    {
        private LayoutInflater inflater;

        private List<BluetoothDevice> deviceList;

        private List<string> nameList;

        public BleListAdapter(Context context, List<BluetoothDevice> deviceList, List<string> nameList)
        {
            this.deviceList = deviceList;
            this.nameList = nameList;
            inflater = LayoutInflater.From(context);
        }

        /// <summary>
        /// The row count comes from nameList, but GetItem and GetView index deviceList, so
        /// deviceList needs at least as many entries or a row lookup throws.
        /// </summary>
        public override int Count
        {
            get
            {
                return nameList.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return deviceList[position];
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            convertView = inflater.Inflate(Resource.Layout.ble_device_item, null);

            TextView tvname = convertView.FindViewById<TextView>(Resource.Id.txt_DeviceName);
            TextView tvaddress = convertView.FindViewById<TextView>(Resource.Id.txt_DeviceAddress);

            tvname.Text = nameList[position];
            tvaddress.Text = deviceList[position].Address;
            return convertView;
        }
    }
}
