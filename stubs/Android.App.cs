// Stand-in for Xamarin.Android's Android.App: activities with their lifecycle, dialogs and pending intents.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using StandIn;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Activity : ContextThemeWrapper
    {
        internal View Content;
        internal readonly List<Dialog> Dialogs = new List<Dialog>();
        internal bool Resumed, Stopped, Finished;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnRestart() { }
        protected virtual void OnDestroy() { }

        public virtual void OnBackPressed() { Finish(); }

        public virtual void Finish() { Host.Finish(this); }

        public virtual void SetContentView(int layoutResID) { Content = LayoutInflater.From(this).Inflate(layoutResID, null); }

        public T FindViewById<T>(int id) where T : View { return Content == null ? null : Content.FindViewById<T>(id); }

        /// <summary>
        /// This stub drops the request code and just starts the activity, so no result comes back.
        /// On Android, the started activity's result returns to OnActivityResult with that code.
        /// </summary>
        public virtual void StartActivityForResult(Intent intent, int requestCode) { StartActivity(intent); }

        internal void PerformCreate() { OnCreate(null); }
        internal void PerformResume() { Resumed = true; OnResume(); }
        internal void PerformPause() { Resumed = false; OnPause(); }
        internal void PerformRestart() { Stopped = false; OnRestart(); }
        internal void PerformDestroy() { OnDestroy(); }
    }

    public class Dialog : Java.Lang.Object
    {
        internal readonly Context Owner;
        internal string Message = "";
        internal bool Cancelable = true;
        volatile bool showing;

        public Dialog(Context context) { Owner = context; }

        public bool IsShowing { get { return showing; } }

        public void SetCancelable(bool flag) { Cancelable = flag; }

        public void Show() { showing = true; Host.ShowDialog(this); }

        public void Dismiss() { showing = false; Host.DismissDialog(this); }
    }

    public class AlertDialog : Dialog
    {
        internal readonly List<string> Buttons = new List<string>();

        protected AlertDialog(Context context) : base(context) { }

        public virtual void SetMessage(string message) { Message = message ?? ""; }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;

            public Builder(Context context) { dialog = new AlertDialog(context); }

            public Builder SetMessage(string message) { dialog.SetMessage(message); return this; }

            /// <summary>
            /// The handler is ignored here and only the button text is kept, whereas Android calls
            /// the handler when the button is tapped. SetNegativeButton does the same.
            /// </summary>
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons.Add(text); return this; }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons.Add(text); return this; }

            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
    }

    [Flags]
    public enum PendingIntentFlags { }

    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent() { }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) { return new PendingIntent(); }

        /// <summary>No receiver answers the broadcast here.</summary>
        public void Send() { }

        public class CanceledException : Android.Util.AndroidException { }
    }
}
