// Stand-in for Xamarin.Android's Android.Content (+ .PM, .Res): contexts, intents and the app's resources.
using System;
using System.IO;
using StandIn;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LocationService = "location";

        public abstract Android.Content.Res.Resources Resources { get; }
        public abstract Android.Content.Res.AssetManager Assets { get; }
        public abstract void StartActivity(Intent intent);
        public abstract Java.Lang.Object GetSystemService(string name);

        public string GetString(int resId) { return Resources.GetString(resId); }
    }

    public class ContextWrapper : Context
    {
        public override Android.Content.Res.Resources Resources { get { return Android.Content.Res.Resources.App; } }
        public override Android.Content.Res.AssetManager Assets { get { return Android.Content.Res.AssetManager.App; } }
        public override void StartActivity(Intent intent) { Host.StartActivity(intent); }

        public override Java.Lang.Object GetSystemService(string name)
        {
            // Only "location" gives a service here, and every other name gives null, whereas
            // Android returns its system services for the other names too.
            return name == LocationService ? new Android.Locations.LocationManager() : null;
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        ReorderToFront = 0x20000,
        SingleTop = 0x20000000
    }

    public class Intent : Java.Lang.Object
    {
        internal Type Component;
        internal string Action;
        internal ActivityFlags Flags;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(Context packageContext, Type type) { Component = type; }

        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        /// <summary>
        /// The class name is stored as the action and the package is dropped, whereas Android sets
        /// the intent's component from both.
        /// </summary>
        public Intent SetClassName(string packageName, string className) { Action = className; return this; }
        public Intent AddCategory(string category) { return this; }
        public Intent SetData(Android.Net.Uri data) { return this; }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Landscape = 0, Portrait = 1, ReverseLandscape = 8, UserPortrait = 12 }

    public enum Permission { Denied = -1, Granted = 0 }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources App = new Resources();

        public Configuration Configuration { get; } = new Configuration();

        public string GetString(int id) { return Host.Res.GetString(id); }

        public class NotFoundException : Java.Lang.Exception
        {
            public NotFoundException(string name) : base(name) { }
        }
    }

    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get { return Java.Util.Locale.Default; } set { Java.Util.Locale.Default = value; } }
    }

    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager App = new AssetManager();

        public Stream Open(string fileName) { return File.OpenRead(Path.Combine(Host.Res.AppDir, "Assets", fileName)); }
    }
}
