// Stand-in for Xamarin's Android Support v4 bindings: FragmentActivity, fragments, ViewPager, permission helpers.
using System;
using System.Collections.Generic;
using Android.Content;
using StandIn;

namespace Android.Support.V4.Content
{
    /// <summary>Permissions are granted here.</summary>
    public class ContextCompat : Java.Lang.Object
    {
        /// <summary>
        /// Always Granted here, whereas Android reports whether the permission has actually been
        /// given.
        /// </summary>
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) { return Android.Content.PM.Permission.Granted; }
    }
}

namespace Android.Support.V4.App
{
    public class ActivityCompat : Android.Support.V4.Content.ContextCompat
    {
        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) { return false; }

        /// <summary>
        /// Does nothing here. Android shows the permission dialog and later calls the activity's
        /// OnRequestPermissionsResult.
        /// </summary>
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) { }
    }

    public class FragmentActivity : Android.App.Activity
    {
        public FragmentManager SupportFragmentManager { get; } = new Manager();

        sealed class Manager : FragmentManager { }
    }

    public abstract class FragmentManager : Java.Lang.Object { }

    public class Fragment : Java.Lang.Object
    {
        public virtual Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState) { return null; }
    }

    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        protected FragmentPagerAdapter(FragmentManager fm) { }

        public abstract Fragment GetItem(int position);

        internal override Java.Lang.Object InstantiatePage(Android.Support.V4.View.ViewPager pager, int position, out Android.Views.View page)
        {
            var fragment = GetItem(position);
            page = fragment.OnCreateView(Android.Views.LayoutInflater.From(pager.Context), pager, null);
            return fragment;
        }
    }
}

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        internal event Action Changed;

        public abstract int Count { get; }

        public virtual int GetItemPosition(Java.Lang.Object @object) { return PositionUnchanged; }

        public virtual void NotifyDataSetChanged() { Changed?.Invoke(); }

        internal abstract Java.Lang.Object InstantiatePage(ViewPager pager, int position, out Android.Views.View page);
    }

    /// <summary>Builds every page from its adapter when the adapter is set.</summary>
    public class ViewPager : Android.Views.ViewGroup
    {
        PagerAdapter adapter;
        int current;
        internal readonly List<Java.Lang.Object> Pages = new List<Java.Lang.Object>();

        public ViewPager(Context context) : base(context) { }

        public PagerAdapter Adapter
        {
            get { return adapter; }
            set
            {
                if (adapter != null) adapter.Changed -= OnChanged;
                adapter = value;
                Views.Clear();
                Pages.Clear();
                current = 0;
                if (adapter == null) return;
                for (int i = 0; i < adapter.Count; i++)
                {
                    Pages.Add(adapter.InstantiatePage(this, i, out var page));
                    AddView(page);
                }
                adapter.Changed += OnChanged;
            }
        }

        void OnChanged()
        {
            // The positions returned are ignored, so notifying changes never adds, removes or
            // rebuilds pages here, unlike ViewPager.
            foreach (var page in Pages) adapter.GetItemPosition(page);
        }

        public int CurrentItem
        {
            get { return current; }
            set
            {
                // Out-of-range values are ignored here, whereas ViewPager clamps them to the first
                // or last page.
                if (value == current || value < 0 || value >= Views.Count) return;
                current = value;
                PageSelected?.Invoke(this, new PageSelectedEventArgs(value));
            }
        }

        internal override IEnumerable<Android.Views.View> Children
        {
            get { if (current < Views.Count) yield return Views[current]; }
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
    }
}
