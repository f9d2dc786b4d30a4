// Stand-in for small parts of Xamarin.Android: Android.Graphics, .Text, .Runtime, .Util, .Locations, .Net,
// Android.Manifest and Android.Resource (framework resource ids).
using System;
using System.Globalization;

namespace Android
{
    public sealed class Manifest : Java.Lang.Object
    {
        public sealed class Permission : Java.Lang.Object
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
        }
    }

    public sealed class Resource : Java.Lang.Object
    {
        public sealed class Color : Java.Lang.Object
        {
            public const int HoloBlueDark = 17170451;
            public const int HoloGreenDark = 17170453;
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly uint argb;
        public Color(uint argb) { this.argb = argb; }

        /// <summary>
        /// Only hex strings are parsed here, with FormatException for anything else. Android's
        /// parseColor also accepts names such as "red" and throws IllegalArgumentException for
        /// unknown ones.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            var hex = colorString.TrimStart('#');
            var value = uint.Parse(hex, NumberStyles.HexNumber);
            return new Color(hex.Length == 6 ? value | 0xFF000000 : value);
        }

        public static Color White { get { return new Color(0xFFFFFFFF); } }
        public static Color Red { get { return new Color(0xFFFF0000); } }
        public static Color Yellow { get { return new Color(0xFFFFFF00); } }

        public override string ToString() { return "#" + argb.ToString("X8"); }
    }
}

namespace Android.Text
{
    public interface IEditable
    {
        IEditable Delete(int st, int en);
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    /// <summary>Names the app's generated Resource class (Resource.designer.cs).</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.Util
{
    public class AndroidException : Java.Lang.Exception { }
}

namespace Android.Locations
{
    /// <summary>Location is on here.</summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        /// <summary>
        /// Reports every provider as enabled, whereas Android reflects the device's location
        /// settings.
        /// </summary>
        public bool IsProviderEnabled(string provider) { return true; }
    }
}

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) { return new Parsed(uriString); }

        sealed class Parsed : Uri
        {
            readonly string text;
            public Parsed(string text) { this.text = text; }
            public override string ToString() { return text; }
        }
    }
}
