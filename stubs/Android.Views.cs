// Stand-in for Xamarin.Android's Android.Views: the view tree and the layout inflater.
using System;
using System.Collections.Generic;
using Android.Content;
using StandIn;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class ContextThemeWrapper : ContextWrapper { }

    public class View : Java.Lang.Object
    {
        ViewStates visibility;
        internal ViewGroup ParentGroup;
        internal string Background;

        public View(Context context) { Context = context; Enabled = true; }

        public Context Context { get; }
        public int Id { get; set; }
        public bool Enabled { get; set; }

        public ViewStates Visibility
        {
            get { return visibility; }
            set { visibility = value; Host.RequestLayout(); }
        }

        public event EventHandler Click;

        public virtual bool PerformClick()
        {
            if (Click == null) return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        public T FindViewById<T>(int id) where T : View { return (T)Find(id); }

        internal virtual View Find(int id) { return Id == id ? this : null; }

        internal virtual IEnumerable<View> Children { get { yield break; } }

        public void SetBackgroundResource(int resid) { Background = Host.Res.DrawableName(resid); }

        public void SetBackgroundColor(Android.Graphics.Color color) { Background = color.ToString(); }
    }

    public abstract class ViewGroup : View
    {
        internal readonly List<View> Views = new List<View>();

        protected ViewGroup(Context context) : base(context) { }

        /// <summary>
        /// There is no check for an existing parent here; Android throws IllegalStateException when
        /// the child already has one.
        /// </summary>
        public virtual void AddView(View child) { Views.Add(child); child.ParentGroup = this; }

        internal override IEnumerable<View> Children { get { return Views; } }

        internal override View Find(int id)
        {
            if (Id == id) return this;
            foreach (var child in Children)
            {
                var found = child.Find(id);
                if (found != null) return found;
            }
            return null;
        }
    }

    public abstract class LayoutInflater : Java.Lang.Object
    {
        public static LayoutInflater From(Context context) { return new Inflater(context); }

        public abstract View Inflate(int resource, ViewGroup root);

        public abstract View Inflate(int resource, ViewGroup root, bool attachToRoot);

        sealed class Inflater : LayoutInflater
        {
            readonly Context context;
            public Inflater(Context context) { this.context = context; }

            public override View Inflate(int resource, ViewGroup root) { return Inflate(resource, root, root != null); }

            public override View Inflate(int resource, ViewGroup root, bool attachToRoot)
            {
                var view = Host.Res.Inflate(context, resource);
                if (root != null && attachToRoot) { root.AddView(view); return root; }
                return view;
            }
        }
    }
}
