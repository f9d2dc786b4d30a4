// Stand-in for Xamarin.Android's Android.Widget: the widgets, adapters and toasts the app uses.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Text;
using Android.Views;
using StandIn;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { EditableText = new Editable(this); }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(EditableText)); }
        }

        public IEditable EditableText { get; }

        /// <summary>The text screen shows no colours.</summary>
        public void SetTextColor(Android.Graphics.Color color) { }

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        sealed class Editable : Java.Lang.Object, IEditable
        {
            readonly TextView view;
            public Editable(TextView view) { this.view = view; }

            public IEditable Delete(int st, int en) { view.Text = view.text.Remove(st, en - st); return this; }

            public override string ToString() { return view.text; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public abstract class CompoundButton : Button
    {
        bool isChecked;

        protected CompoundButton(Context context) : base(context) { }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                // Setting Checked raises no change event here, whereas Android's CompoundButton
                // notifies its CheckedChange listeners when the state changes.
                isChecked = value;
                if (value && ParentGroup is RadioGroup group)
                    foreach (var other in group.Views)
                        if (other != this && other is CompoundButton b) b.isChecked = false;
            }
        }

        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public virtual void Toggle() { Checked = !Checked; }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }

        public override void Toggle() { if (!Checked) Checked = true; }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }

        /// <summary>
        /// Context and duration are ignored here; Android shows the toast for a short or long time
        /// according to the duration.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast(text); }

        public static Toast MakeText(Context context, int resId, ToastLength duration) { return new Toast(context.GetString(resId)); }

        public virtual void Show() { Host.ShowToast(text); }
    }

    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }

    public interface ISpinnerAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        internal event Action Changed;

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual void NotifyDataSetChanged() { Changed?.Invoke(); }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }

        internal abstract IAdapter Items { get; }
        internal int Selected = -1;
        internal int Reported = -1;

        public int SelectedItemPosition { get { return Selected; } }

        public long SelectedItemId { get { return Selected < 0 || Items == null ? long.MinValue : Items.GetItemId(Selected); } }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        internal void RaiseItemClick(int position, View row) { ItemClick?.Invoke(this, new ItemClickEventArgs(this, row, position, Items.GetItemId(position))); }

        /// <summary>
        /// The view argument is null here, whereas Android passes the selected row's view.
        /// </summary>
        internal void RaiseItemSelected(int position) { ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, Items.GetItemId(position))); }

        internal List<View> Rows()
        {
            var rows = new List<View>();
            for (int i = 0; Items != null && i < Items.Count; i++) rows.Add(Items.GetView(i, null, this));
            return rows;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        T adapter;

        protected AdapterView(Context context) : base(context) { }

        internal override IAdapter Items { get { return adapter; } }

        public virtual T Adapter
        {
            get { return adapter; }
            set
            {
                if (adapter is BaseAdapter old) old.Changed -= OnChanged;
                adapter = value;
                if (adapter is BaseAdapter now) now.Changed += OnChanged;
                OnAdapterSet();
            }
        }

        internal virtual void OnAdapterSet() { }

        internal virtual void OnChanged() { }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context) { }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context) { }

        public void SetSelection(int position) { Selected = position; Host.RequestLayout(); }

        internal override void OnAdapterSet()
        {
            Selected = Items != null && Items.Count > 0 ? 0 : -1;
            Reported = -1;
            Host.RequestLayout();
        }

        internal override void OnChanged() { Host.RequestLayout(); }

        /// <summary>The layout pass: a shown spinner reports a new selection, after clamping it to the items.</summary>
        internal void Layout()
        {
            int count = Items == null ? 0 : Items.Count;
            if (Selected >= count) Selected = count - 1;
            if (Selected < 0 && count > 0) Selected = 0;
            if (Selected >= 0 && Selected != Reported)
            {
                Reported = Selected;
                RaiseItemSelected(Selected);
            }
        }
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
    }
}
