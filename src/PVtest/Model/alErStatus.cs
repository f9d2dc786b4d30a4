/*
 * Shows a list of items, each row giving an item's code and name. Count follows the item list,
 * while GetItem and GetItemId both return the position itself rather than the list element. Rows
 * are coloured yellow when either of two activities' static flags is set, and red otherwise.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using PVSettingSoft7k2;
namespace PVtest.Model
{
    class alErStatus : BaseAdapter
    {
        Context context;

        private LayoutInflater inflater;

        private List<_AEItem> itemList;

        public alErStatus(Context context, List<_AEItem> itemList)
        {
            this.context = context;
            this.itemList = itemList;
            inflater = LayoutInflater.From(context);
        }

        public override int Count
        {
            get
            {
                return itemList.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new row is inflated on every call, so the passed-in convertView is never reused.
            convertView = inflater.Inflate(Resource.Layout.alarmerrorlist, null);

            // 绑定listview
            TextView tvcode = convertView.FindViewById<TextView>(Resource.Id.tv_code);
            TextView tvname = convertView.FindViewById<TextView>(Resource.Id.tv_name);

            // The position indexes the list directly, so the list must still hold at least Count
            // items when rows are drawn.
            tvcode.Text = itemList[position].Code;
            tvname.Text = itemList[position].Name;

            // 故障變色
            if ((PVSettingSoft7k2.measureActivity._AlarmErrorFlag 
                || MeasureActivity_55K_LV2._AlarmErrorFlag )== true)
            {
                tvcode.SetTextColor(Color.Yellow);
                tvname.SetTextColor(Color.Yellow);
            }
            else if ((!PVSettingSoft7k2.measureActivity._AlarmErrorFlag
                   || !MeasureActivity_55K_LV2._AlarmErrorFlag) == true)
            {
                tvcode.SetTextColor(Color.Red);
                tvname.SetTextColor(Color.Red);
            }
            return convertView;
        }
    }
}
