// Stand-in for the phone itself: runs the app's activities as Android's main thread does and records what
// the app shows (toasts, intents sent to other apps). The console phone and the tests drive the app through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    public static class Device
    {
        static readonly Queue<Intent> pending = new Queue<Intent>();
        public static readonly List<Activity> Stack = new List<Activity>();
        public static readonly List<string> Toasts = new List<string>();
        public static readonly List<Intent> SentToOtherApps = new List<Intent>();
        internal static Type Launcher;

        // Shared preferences, sdcard/ and the device id live here.
        public static string Folder => System.Environment.GetEnvironmentVariable("ANDROID_DATA") ?? Path.GetFullPath("device");
        public static Activity Top => Stack.LastOrDefault();

        // Starts the app's MainLauncher activity on an empty device.
        public static void Launch(Assembly app)
        {
            Stack.Clear();
            Toasts.Clear();
            SentToOtherApps.Clear();
            pending.Clear();
            Launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Run(() => Start(new Intent(Application.Context, Launcher)));
        }

        // Runs one callback, then creates the activities that it started, in order, as the main thread does.
        public static void Run(Action step)
        {
            step();
            while (pending.Count > 0)
            {
                var intent = pending.Dequeue();
                var activity = (Activity)Activator.CreateInstance(intent.ActivityType);
                activity.Intent = intent;
                if (Top?.GetType().GetCustomAttribute<ActivityAttribute>().NoHistory == true)
                    Stack.Remove(Top);
                Stack.Add(activity);
                activity.Create();
            }
        }

        internal static void Start(Intent intent)
        {
            if (intent.ActivityType != null)
                pending.Enqueue(intent);
            else
            {
                SentToOtherApps.Add(intent);
                Console.WriteLine("[to another app] " + intent);
            }
        }

        internal static void Finish(Activity activity) => Stack.Remove(activity);

        internal static void Toast(string text)
        {
            Toasts.Add(text);
            Console.WriteLine("[toast] " + text);
        }

        public static void Back() => Run(() => Top?.Finish());

        public static T Find<T>(string id) where T : View => Top?.FindViewById<T>(Top.Resources.GetIdentifier(id, "id", null));

        // Opens the options menu and picks the item with this title, if any; gives the items' titles.
        public static List<string> Menu(string title = null)
        {
            var activity = Top;
            var menu = new Menu();
            activity.OnCreateOptionsMenu(menu);
            return Choose(menu, title, null, activity.OnOptionsItemSelected);
        }

        // Long-presses a row of the list registered for a context menu and picks the item with this title, if any.
        public static List<string> Hold(int position, string title = null)
        {
            var activity = Top;
            var list = (AdapterView)activity.ContextMenuViews[0];
            var info = new AdapterView.AdapterContextMenuInfo(null, position, list.Adapter.GetItemId(position));
            var menu = new Menu();
            activity.OnCreateContextMenu(menu, list, info);
            return Choose(menu, title, info, activity.OnContextItemSelected);
        }

        static List<string> Choose(Menu menu, string title, IContextMenuContextMenuInfo info, Func<IMenuItem, bool> select)
        {
            var item = menu.Items.FirstOrDefault(i => i.ToString() == title);
            if (item != null)
            {
                item.MenuInfo = info;
                Run(() => select(item));
            }
            return menu.Items.ConvertAll(i => i.ToString());
        }
    }
}
