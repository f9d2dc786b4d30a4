/*
 * Wraps display strings as items and feeds them to spinners. MySpinnerAdapter keeps a reference to
 * the item list, inflates spinner_item for each row and shows that item's Text. Item and id
 * lookups both return the position itself.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace PVSettingSoft7k2.Function
{
    public class spinnerAdapter
    {
        public spinnerAdapter(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }

    public class CountrySpinnerAdapter : spinnerAdapter
    {
        public CountrySpinnerAdapter(string text) : base(text)
        {
        }
    }

    public class MySpinnerAdapter : BaseAdapter
    {
        private LayoutInflater inflater;

        private IReadOnlyList<spinnerAdapter> itemList;

        public MySpinnerAdapter(Context context, IReadOnlyList<spinnerAdapter> itemList)
        {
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

        /// <summary>
        /// The int is converted to a Java.Lang.Object, so listeners get the row index, not the
        /// item.
        /// </summary>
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
            // convertView is ignored, and a fresh row is inflated on every call.
            convertView = inflater.Inflate(Resource.Layout.spinner_item, null);
            TextView tvitem = convertView.FindViewById<TextView>(Resource.Id.txt_SpinnerItem);
            tvitem.Text = itemList[position].Text;
            return convertView;
        }
    }

    public class MyCountrySpinnerAdapter : MySpinnerAdapter
    {
        /// <summary>
        /// A List of the country items is accepted as an IReadOnlyList&lt;spinnerAdapter&gt;
        /// through interface covariance.
        /// </summary>
        public MyCountrySpinnerAdapter(Context context, List<CountrySpinnerAdapter> itemList) : base(context, itemList)
        {
        }
    }
}
