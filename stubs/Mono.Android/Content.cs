// Stand-in for Android.Content, Android.Content.Res, Android.Content.PM, Android.Net and Android.Provider:
// contexts, intents, shared preferences kept as files in the device folder, and the app's packed resources.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0 }

    public class ContentResolver { }

    public abstract class Context
    {
        public const string ConnectivityService = "connectivity";
        // The type whose namespace holds the app's generated Resource class.
        internal virtual System.Type Anchor => Device.Launcher;
        public Resources Resources => new Resources(Anchor);
        public Context ApplicationContext => Application.Context;
        public ContentResolver ContentResolver { get; } = new ContentResolver();
        public PackageManager PackageManager => new PackageManager(Resources);
        public string PackageName => (string)Resources.Xml("AndroidManifest.xml").Root.Attribute("package");

        /// <summary>
        /// The mode is ignored and each call reads the file anew; Android keeps one cached instance
        /// per name.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) =>
            new SharedPreferences(Path.Combine(Device.Folder, "shared_prefs", name + ".xml"));

        /// <summary>
        /// Only the connectivity service exists here; Android returns a service for each of its
        /// other names too.
        /// </summary>
        public object GetSystemService(string name) => name == ConnectivityService ? new Android.Net.ConnectivityManager() : null;

        public void StartActivity(System.Type type) => StartActivity(new Intent(this, type));

        public void StartActivity(Intent intent) => Device.Start(intent);
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();
        public Intent(Context context, System.Type type) { ActivityType = type; }
        public Intent(string action) { Action = action; }
        // The activity of the app that this intent starts; null sends it to another app.
        public System.Type ActivityType { get; }
        public string Action { get; }
        public string Type { get; private set; }
        public Android.Net.Uri Data { get; private set; }
        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public string GetStringExtra(string name) => extras.TryGetValue(name, out var value) ? value : null;
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public override string ToString() => $"action={Action} type={Type} data={Data}";
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    // Android's own XML form: <map><string name="key">value</string></map>.
    class SharedPreferences : ISharedPreferences
    {
        readonly string path;
        public SharedPreferences(string path) { this.path = path; }

        /// <summary>
        /// Only string entries are read and written here; Android's file also keeps ints, booleans
        /// and other types.
        /// </summary>
        internal Dictionary<string, string> Load() => File.Exists(path)
            ? XDocument.Load(path).Root.Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value)
            : new Dictionary<string, string>();

        internal void Save(Dictionary<string, string> map)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            new XDocument(new XElement("map", map.Select(p => new XElement("string", new XAttribute("name", p.Key), p.Value)))).Save(path);
        }

        public string GetString(string key, string defValue) => Load().TryGetValue(key, out var value) ? value : defValue;
        public bool Contains(string key) => Load().ContainsKey(key);
        public ISharedPreferencesEditor Edit() => new Editor(this);

        class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, string> changes = new Dictionary<string, string>();
            public Editor(SharedPreferences prefs) { this.prefs = prefs; }
            public ISharedPreferencesEditor PutString(string key, string value) { changes[key] = value; return this; }

            public bool Commit()
            {
                var map = prefs.Load();
                foreach (var change in changes)
                    map[change.Key] = change.Value;
                changes.Clear();
                prefs.Save(map);
                // Always true here; a write error throws instead of giving false as Android's
                // commit does.
                return true;
            }
        }
    }
}

namespace Android.Content.Res
{
    // Turns ids into names through the app's generated Resource class and reads the files packed in its assembly.
    public class Resources
    {
        readonly System.Type anchor;
        internal Resources(System.Type anchor) { this.anchor = anchor; }

        IEnumerable<System.Reflection.FieldInfo> Fields(string kind) =>
            anchor.Assembly.GetType(anchor.Namespace + ".Resource+" + kind)?.GetFields() ?? Enumerable.Empty<System.Reflection.FieldInfo>();

        internal XDocument Xml(string file) => XDocument.Load(anchor.Assembly.GetManifestResourceStream(file)
            ?? throw new FileNotFoundException("resource not packed: " + file));

        internal string Name(string kind, int id) =>
            Fields(kind).FirstOrDefault(f => (int)f.GetRawConstantValue() == id)?.Name ?? throw new KeyNotFoundException($"no {kind} resource 0x{id:x}");

        /// <summary>
        /// defPackage is ignored and only a bare entry name is matched; Android also resolves
        /// "package:type/entry" names.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) =>
            (int?)Fields(char.ToUpper(defType[0]) + defType.Substring(1)).FirstOrDefault(f => f.Name == name)?.GetRawConstantValue() ?? 0;

        public string GetResourceEntryName(int id) => Name("Id", id);

        public string GetString(int id) =>
            Xml("values/Strings.xml").Root.Elements("string").First(e => (string)e.Attribute("name") == Name("String", id)).Value;
    }
}

namespace Android.Content.PM
{
    public class PackageInfo { public string VersionName { get; set; } }

    public class PackageManager
    {
        readonly Resources resources;
        internal PackageManager(Resources resources) { this.resources = resources; }

        /// <summary>
        /// packageName and flags are ignored, so an unknown package gets this app's version instead
        /// of Android's NameNotFoundException.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags) => new PackageInfo
        {
            VersionName = (string)resources.Xml("AndroidManifest.xml").Root.Attribute(XName.Get("versionName", "http://schemas.android.com/apk/res/android"))
        };
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => text;
    }

    /// <summary>
    /// Always connected here; Android reports the network's real state.
    /// </summary>
    public class NetworkInfo { public bool IsConnected => true; }

    // Reports the machine's own network state.
    public class ConnectivityManager
    {
        public NetworkInfo ActiveNetworkInfo =>
            System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? new NetworkInfo() : null;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            // The device id: 16 random hex digits, made once and kept in the device folder.
            public static string GetString(Android.Content.ContentResolver resolver, string name)
            {
                // Any other setting gives null here, while Android returns its stored value.
                if (name != AndroidId)
                    return null;
                var file = Path.Combine(Device.Folder, "android_id");
                if (!File.Exists(file))
                {
                    Directory.CreateDirectory(Device.Folder);
                    File.WriteAllText(file, System.Security.Cryptography.RandomNumberGenerator.GetHexString(16, true));
                }
                return File.ReadAllText(file);
            }
        }
    }
}
