// Stand-in for the Android host: the UI thread, the activity stack, the app's resources read at run time,
// the screen (printed as text) and touch (typed commands). Not an Android API: the example and the tests use it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    public static class Host
    {
        static readonly object outLock = new object();
        static TextWriter output = TextWriter.Null;
        static Looper ui;
        static readonly List<Activity> stack = new List<Activity>();
        static Activity shownTop;
        static bool layoutPending;
        internal static Resources Res;

        /// <summary>Every toast shown since Start, in order.</summary>
        public static readonly List<string> Toasts = new List<string>();
        /// <summary>Every exception that would have crashed the app since Start.</summary>
        public static readonly List<Exception> Crashes = new List<Exception>();

        /// <summary>Starts the app's MainLauncher activity on a new UI thread, with the inverters at their defaults and Bluetooth on.</summary>
        public static void Start(Assembly app, TextWriter output = null)
        {
            Stop();
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Host.output = output ?? TextWriter.Null;
            lock (Toasts) Toasts.Clear();
            lock (Crashes) Crashes.Clear();
            Inverters.Reset();
            Android.Bluetooth.BluetoothAdapter.DefaultAdapter.Enable();
            Res = new Resources(app);
            ui = Looper.StartThread("UI");
            ui.OnCrash = Crash;
            var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            ui.Run(() => Launch(launcher, 0));
        }

        /// <summary>Closes every screen and stops the UI thread.</summary>
        public static void Stop()
        {
            if (ui == null) return;
            try { ui.Run(() => { foreach (var a in stack.Where(a => a.Resumed).ToList()) a.PerformPause(); stack.Clear(); }); }
            catch (InvalidOperationException) { }
            ui.Quit();
            ui = null;
            shownTop = null;
        }

        /// <summary>The activity on top, or null once the app has closed.</summary>
        public static Activity Top { get { return stack.LastOrDefault(); } }

        /// <summary>Runs the action on the UI thread and waits for it.</summary>
        public static void OnUi(Action action) { ui.Run(action); }

        internal static void Print(string text)
        {
            lock (outLock) output.WriteLine(text);
        }

        /// <summary>
        /// The exception is only recorded and printed, and the UI loop goes on with its next
        /// callback, whereas on Android an uncaught exception on the main thread ends the app's
        /// process.
        /// </summary>
        internal static void Crash(Exception e)
        {
            lock (Crashes) Crashes.Add(e);
            Print("FATAL EXCEPTION: " + e);
        }

        internal static void ShowToast(string text)
        {
            lock (Toasts) Toasts.Add(text);
            Print("TOAST: " + text);
        }

        internal static void ShowDialog(Dialog dialog)
        {
            var owner = dialog.Owner as Activity ?? Top;
            lock (stack) if (owner != null && !owner.Dialogs.Contains(dialog)) owner.Dialogs.Add(dialog);
        }

        internal static void DismissDialog(Dialog dialog)
        {
            lock (stack) foreach (var a in stack) a.Dialogs.Remove(dialog);
        }

        // ---- activity stack (every change runs on the UI thread) ----

        internal static void StartActivity(Intent intent)
        {
            // An intent without a component is printed as unhandled and dropped here, whereas
            // Android's startActivity throws ActivityNotFoundException when nothing handles the
            // intent.
            if (intent.Component == null) { Print("(no app here handles " + intent.Action + ")"); return; }
            ui.Enqueue(() => Launch(intent.Component, intent.Flags), 0);
        }

        static void Launch(Type type, ActivityFlags flags)
        {
            var top = Top;
            var reuse = (flags & ActivityFlags.SingleTop) != 0 && top != null && top.GetType() == type ? top
                : (flags & ActivityFlags.ReorderToFront) != 0 ? stack.LastOrDefault(a => a.GetType() == type) : null;
            if (top != null && top.Resumed) top.PerformPause();
            if (reuse != null)
            {
                lock (stack) { stack.Remove(reuse); stack.Add(reuse); }
                if (reuse.Stopped) reuse.PerformRestart();
                reuse.PerformResume();
            }
            else
            {
                var activity = (Activity)Activator.CreateInstance(type);
                lock (stack) stack.Add(activity);
                activity.PerformCreate();
                if (!activity.Finished) activity.PerformResume();
            }
            if (top != null && top != Top) top.Stopped = true;
            Changed();
        }

        internal static void Finish(Activity activity)
        {
            ui?.Enqueue(() =>
            {
                if (activity.Finished) return;
                activity.Finished = true;
                bool wasTop = activity == Top;
                if (activity.Resumed) activity.PerformPause();
                lock (stack) { stack.Remove(activity); activity.Dialogs.Clear(); }
                activity.PerformDestroy();
                var below = Top;
                if (wasTop && below != null && !below.Resumed)
                {
                    if (below.Stopped) below.PerformRestart();
                    below.PerformResume();
                }
                Changed();
            }, 0);
        }

        static void Changed()
        {
            if (Top != shownTop) Print(Top == null ? "(app closed)" : "== " + Top.GetType().Name + " ==");
            shownTop = Top;
            RequestLayout();
        }

        // ---- layout pass: spinners report their selection once they are shown ----

        internal static void RequestLayout()
        {
            var looper = ui;
            if (looper == null || layoutPending) return;
            layoutPending = true;
            looper.Enqueue(() => { layoutPending = false; if (Top != null && Top.Content != null) foreach (var v in Shown(Top.Content)) (v as AbsSpinner)?.Layout(); }, 0);
        }

        static IEnumerable<View> Shown(View view)
        {
            // Invisible views are skipped along with gone ones, so an invisible spinner gets no
            // layout pass here and reports no selection, whereas Android still measures and lays
            // out an invisible view and leaves out only gone ones.
            if (view.Visibility != ViewStates.Visible) yield break;
            yield return view;
            foreach (var child in view.Children.ToList())
                foreach (var v in Shown(child)) yield return v;
        }

        // ---- the screen ----

        /// <summary>The top screen as text: each shown view with its id, type and text, list rows, the open dialog.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            ui.Run(() =>
            {
                var top = Top;
                if (top == null) { sb.AppendLine("(app closed)"); return; }
                sb.AppendLine("[" + top.GetType().Name + "]");
                if (top.Content != null) Describe(top.Content, "", sb);
                lock (stack)
                    foreach (var d in top.Dialogs)
                        sb.AppendLine((d is ProgressDialog ? "(progress) " : "(dialog) ") + d.Message
                            + string.Concat(((d as AlertDialog)?.Buttons ?? new List<string>()).Select(b => " [" + b + "]")));
            });
            return sb.ToString();
        }

        static void Describe(View view, string indent, StringBuilder sb)
        {
            if (view.Visibility != ViewStates.Visible) return;
            var text = (view as TextView)?.Text;
            if (view.Id != 0 || !string.IsNullOrEmpty(text) || view is AdapterView || view is ViewPager)
            {
                sb.Append(indent).Append(view.Id != 0 ? Res.IdName(view.Id) : "-").Append(' ').Append(view.GetType().Name);
                if (view is TextView) sb.Append(" \"").Append(text).Append('"');
                if (view is CompoundButton c) sb.Append(c.Checked ? " [x]" : " [ ]");
                if (!view.Enabled) sb.Append(" (disabled)");
                if (view is ViewPager p) sb.Append(" page ").Append(p.CurrentItem + 1).Append('/').Append(p.Views.Count);
                sb.AppendLine();
            }
            if (view is AdapterView list)
            {
                var rows = list.Rows();
                for (int i = 0; i < rows.Count; i++)
                    sb.Append(indent).Append(list is AbsSpinner && i == list.Selected ? "  * " : "    ").Append('[').Append(i).Append("] ").AppendLine(RowText(rows[i]));
                return;
            }
            foreach (var child in view.Children) Describe(child, view is ViewPager ? indent + "  " : indent, sb);
        }

        static string RowText(View row)
        {
            return string.Join(" | ", Shown(row).OfType<TextView>().Select(t => t.Text));
        }

        // ---- touch: the typed commands ----

        /// <summary>Runs one command (show, tap ID, type ID TEXT, item ID N, select ID N, page ID N, back, wait SECONDS, quit)
        /// and returns what it prints.</summary>
        public static string Command(string line)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return "";
            string result;
            try { result = Do(parts); }
            catch (InvalidOperationException e) { result = e.Message; }
            if (result.Length > 0) Print(result.TrimEnd());
            return result;
        }

        static string Do(string[] c)
        {
            switch (c[0])
            {
                case "show": return Screen();
                case "wait": Thread.Sleep(TimeSpan.FromSeconds(double.Parse(Arg(c, 1), System.Globalization.CultureInfo.InvariantCulture))); return "";
                case "quit": Stop(); return "bye";
                case "back":
                    OnUi(() =>
                    {
                        var top = Top ?? throw new InvalidOperationException("the app has closed");
                        var dialog = top.Dialogs.LastOrDefault();
                        if (dialog == null) top.OnBackPressed();
                        else if (dialog.Cancelable) dialog.Dismiss();
                    });
                    break;
                case "tap": OnUi(() => Touch<View>(Arg(c, 1)).PerformClick()); break;
                case "type": OnUi(() => Touch<EditText>(Arg(c, 1)).Text = c.Length > 2 ? c[2] : ""); break;
                case "item": OnUi(() => { var list = Touch<ListView>(Arg(c, 1)); var rows = list.Rows(); int n = Index(c, rows.Count); list.RaiseItemClick(n, rows[n]); }); break;
                case "select": OnUi(() => { var spinner = Touch<AbsSpinner>(Arg(c, 1)); spinner.SetSelection(Index(c, spinner.Rows().Count)); spinner.Layout(); }); break;
                case "page": OnUi(() => { var pager = Touch<ViewPager>(Arg(c, 1)); pager.CurrentItem = Index(c, pager.Views.Count); }); break;
                default: throw new InvalidOperationException("unknown command: " + c[0]);
            }
            for (int i = 0; i < 3; i++) OnUi(() => { });
            return Screen();
        }

        static string Arg(string[] c, int i)
        {
            if (c.Length <= i) throw new InvalidOperationException(c[0] + ": missing argument");
            return c[i].Split(' ')[0];
        }

        static int Index(string[] c, int count)
        {
            var words = c.Length > 2 ? c[2] : "";
            if (!int.TryParse(words, out int n) || n < 0 || n >= count) throw new InvalidOperationException(c[0] + ": no row " + words + " (there are " + count + ")");
            return n;
        }

        /// <summary>The shown view with that id on the top screen, if it takes touch.</summary>
        static T Touch<T>(string idName) where T : View
        {
            var top = Top ?? throw new InvalidOperationException("the app has closed");
            if (top.Dialogs.Count > 0) throw new InvalidOperationException("a dialog is open: " + top.Dialogs.Last().Message);
            int id = Res.IdOf(idName);
            var view = top.Content == null ? null : Shown(top.Content).FirstOrDefault(v => v.Id == id) as T;
            if (view == null) throw new InvalidOperationException("no shown " + typeof(T).Name + " " + idName + " on " + top.GetType().Name);
            if (!view.Enabled) throw new InvalidOperationException(idName + " is disabled");
            return view;
        }

        // ---- the app's resources, read at run time ----

        internal sealed class Resources
        {
            const string AndroidNs = "http://schemas.android.com/apk/res/android";
            readonly Dictionary<string, Dictionary<string, int>> byName = new Dictionary<string, Dictionary<string, int>>();
            readonly Dictionary<string, string> strings = new Dictionary<string, string>();
            internal readonly string AppDir;

            public Resources(Assembly app)
            {
                AppDir = Path.GetDirectoryName(new Uri(app.CodeBase).LocalPath);
                var designer = app.GetCustomAttribute<Android.Runtime.ResourceDesignerAttribute>();
                var resource = designer != null ? app.GetType(designer.FullName, true) : app.GetTypes().First(t => t.Name == "Resource");
                foreach (var kind in resource.GetNestedTypes())
                    byName[kind.Name] = kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)).ToDictionary(f => f.Name, f => (int)f.GetValue(null));
                byName["FrameworkColor"] = typeof(Android.Resource.Color).GetFields().ToDictionary(f => "@android:color/" + f.Name, f => (int)f.GetValue(null));
                var values = Path.Combine(AppDir, "Resources", "values", "strings.xml");
                foreach (var s in XDocument.Load(values).Root.Elements("string"))
                    strings[(string)s.Attribute("name")] = Unescape(string.Concat(s.Nodes().Select(n => n.ToString())));
            }

            /// <summary>
            /// Markup inside a string such as a bold tag stays in the text as written, and quotes
            /// around only part of a value and unicode escapes are not undone. Android's getString
            /// gives the text without styling tags and undoes those quotes and escapes.
            /// </summary>
            static string Unescape(string raw)
            {
                var text = raw.StartsWith("\"") && raw.EndsWith("\"") && raw.Length > 1 ? raw.Substring(1, raw.Length - 2)
                    : System.Text.RegularExpressions.Regex.Replace(raw.Trim(), @"\s+", " ");
                return System.Net.WebUtility.HtmlDecode(text).Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@").Replace("\\?", "?");
            }

            string Name(string kind, int id)
            {
                Dictionary<string, int> names;
                var name = byName.TryGetValue(kind, out names) ? names.FirstOrDefault(p => p.Value == id).Key : null;
                if (name == null) throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + " (" + kind + ")");
                return name;
            }

            int Id(string kind, string name)
            {
                Dictionary<string, int> names;
                if (byName.TryGetValue(kind, out names) && names.TryGetValue(name, out int id)) return id;
                throw new InvalidOperationException("no resource " + kind + "/" + name);
            }

            public string IdName(int id) { return Name("Id", id); }

            public int IdOf(string name) { return Id("Id", name); }

            public string GetString(int id)
            {
                var name = Name("String", id);
                if (!strings.TryGetValue(name, out var text)) throw new Android.Content.Res.Resources.NotFoundException("String resource " + name);
                return text;
            }

            public string DrawableName(int id)
            {
                try { return Name("FrameworkColor", id); }
                catch (Android.Content.Res.Resources.NotFoundException) { return "@drawable/" + Name("Drawable", id); }
            }

            public View Inflate(Context context, int layout)
            {
                var file = Path.Combine(AppDir, "Resources", "layout", Name("Layout", layout) + ".xml");
                if (!File.Exists(file)) throw new Android.Content.Res.Resources.NotFoundException("layout file " + file);
                return Build(context, XDocument.Load(file).Root);
            }

            View Build(Context context, XElement element)
            {
                var tag = element.Name.LocalName;
                var typeName = tag.Contains('.') ? string.Join(".", tag.Split('.').Select(p => char.ToUpper(p[0]) + p.Substring(1))) : null;
                var type = typeName != null ? typeof(View).Assembly.GetType(typeName)
                    : typeof(View).Assembly.GetType("Android.Widget." + tag) ?? typeof(View).Assembly.GetType("Android.Views." + tag);
                if (type == null) throw new InvalidOperationException("Binary XML file: Error inflating class " + tag);
                var view = (View)Activator.CreateInstance(type, context);
                // Only the id, text, visibility, enabled and checked android: attributes take
                // effect, and every other attribute such as sizes, gravity, hints or onClick is
                // ignored, whereas Android's inflater applies each attribute the view supports.
                foreach (var a in element.Attributes().Where(a => a.Name.NamespaceName == AndroidNs))
                {
                    switch (a.Name.LocalName)
                    {
                        case "id": view.Id = Id("Id", a.Value.Substring(a.Value.IndexOf('/') + 1)); break;
                        case "text": ((TextView)view).Text = a.Value.StartsWith("@string/") ? GetString(Id("String", a.Value.Substring(8))) : Unescape(a.Value); break;
                        case "visibility": view.Visibility = a.Value == "gone" ? ViewStates.Gone : a.Value == "invisible" ? ViewStates.Invisible : ViewStates.Visible; break;
                        case "enabled": view.Enabled = a.Value != "false"; break;
                        case "checked": ((CompoundButton)view).Checked = a.Value == "true"; break;
                    }
                }
                foreach (var child in element.Elements()) ((ViewGroup)view).AddView(Build(context, child));
                return view;
            }
        }
    }
}
