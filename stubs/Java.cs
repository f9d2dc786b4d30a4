// Stand-in for Xamarin.Android's Java.Lang, Java.Util and Java.IO bindings: only the members the app calls.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        /// <summary>
        /// Does nothing here, whereas Xamarin's Java.Lang.Object releases its Java peer on Dispose.
        /// </summary>
        public void Dispose() { }

        public static implicit operator Object(int value) { return new Boxed(value); }

        sealed class Boxed : Object
        {
            readonly object value;
            public Boxed(object value) { this.value = value; }
            public override string ToString() { return value.ToString(); }
        }
    }

    public class Exception : System.Exception
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public sealed class JavaSystem : Object
    {
        public static long CurrentTimeMillis() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
    }
}

namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
        readonly Guid guid;
        UUID(Guid guid) { this.guid = guid; }

        public static UUID FromString(string name) { return new UUID(Guid.Parse(name)); }

        public long MostSignificantBits { get { return Convert.ToInt64(guid.ToString("N").Substring(0, 16), 16); } }

        public override bool Equals(object o) { return o is UUID u && u.guid == guid; }
        public override int GetHashCode() { return guid.GetHashCode(); }
        public override string ToString() { return guid.ToString(); }
    }

    public sealed class Locale : Java.Lang.Object
    {
        /// <summary>
        /// The language is dropped here; Java's Locale keeps it alongside the country.
        /// </summary>
        public Locale(string language, string country) { Country = country; }
        public string Country { get; }
        public static Locale Default { get; set; } = new Locale("en", "US");
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message) { }
    }
}
