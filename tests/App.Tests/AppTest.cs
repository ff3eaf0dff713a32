using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Android.Content;
using Android.Host;
using Android.Widget;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    // Hosts the portal replacement on a free loopback port with a copy of its data, points the proxy at it,
    // and gives each test a fresh device folder and favourites state.
    public abstract class AppTest
    {
        protected static readonly string Data = Path.Combine(Path.GetTempPath(), "apptest-data-" + Guid.NewGuid().ToString("N"));
        protected static readonly string State = Path.Combine(Path.GetTempPath(), "apptest-state-" + Guid.NewGuid().ToString("N"));
        protected static readonly string Root;
        static readonly WebApplication portal;

        static AppTest()
        {
            var source = Path.Combine(AppContext.BaseDirectory, "data");
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                Write(Path.GetRelativePath(source, file), File.ReadAllText(file));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Root = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
            listener.Stop();
            portal = PortalServer.Build(new[] { "--urls", Root }, Data, State);
            portal.Start();
            WebRequest.DefaultWebProxy = new WebProxy(Root);
        }

        protected AppTest()
        {
            Environment.SetEnvironmentVariable("ANDROID_DATA", Path.Combine(Path.GetTempPath(), "apptest-device-" + Guid.NewGuid().ToString("N")));
            foreach (var file in Directory.GetFiles(State))
                File.Delete(file);
        }

        // Writes a file of the portal's data, e.g. a page of an outside site under web/HOST/PATH.
        protected static void Write(string path, string text)
        {
            var file = Path.Combine(Data, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }

        protected static void Start() => Device.Launch(typeof(nordaBex.SplashActivity).Assembly);

        // Runs a step with the network down: the proxy that every request goes through is a closed port.
        protected static void Offline(Action step)
        {
            var proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
            try { step(); } finally { WebRequest.DefaultWebProxy = proxy; }
        }

        protected static ISharedPreferences Prefs => Device.Top.GetSharedPreferences("RunningAssistant.preferences", FileCreationMode.Private);

        protected static string Screen => Device.Top.GetType().Name;

        // The text that each row of the list shows, through the adapter's row views.
        protected static string[] Rows(int textId = nordaBex.Resource.Id.Text)
        {
            var list = Device.Find<ListView>("ListView");
            return Enumerable.Range(0, list.Adapter.Count).Select(i => list.Adapter.GetView(i, null, list).FindViewById<TextView>(textId).Text).ToArray();
        }

        protected static void Row(int position)
        {
            var list = Device.Find<ListView>("ListView");
            Device.Run(() => list.PerformItemClick(null, position, position));
        }

        protected static void Tap(string id) => Device.Run(() => Device.Find<Android.Views.View>(id).PerformClick());

        protected static void Type(string id, string text) => Device.Find<TextView>(id).Text = text;

        protected static string S(int id) => Android.App.Application.Context.Resources.GetString(id);

        protected static void SetPref(string key, string value) => Prefs.Edit().PutString(key, value).Commit();

        // Starts an activity of the app from the top one, as the app does, with a "Playlist" extra if given.
        protected static void Open(Type activity, string playlist = null) => Device.Run(() =>
        {
            var intent = new Intent(Device.Top, activity);
            if (playlist != null)
                intent.PutExtra("Playlist", playlist);
            Device.Top.StartActivity(intent);
        });

        protected static void OpenSettings()
        {
            Device.Menu(S(nordaBex.Resource.String.ttr55));
            Type("editText_giris", Prefs.GetString("password", ""));
            Tap("buttongiris");
        }

        // Registers the portal data's member in the settings.
        protected static void Register(string password = "12345")
        {
            OpenSettings();
            Type("editTextmail", "uye@example.com");
            Type("editTextparola", password);
            Tap("button_giris_ayar");
        }
    }
}
