// Stand-in for Android.App, Android.OS and the Java types that the app uses.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        internal readonly List<View> ContextMenuViews = new List<View>();
        internal override Type Anchor => GetType();
        public Intent Intent { get; set; }
        public Window Window { get; } = new Window();
        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        internal void Create() => OnCreate(null);

        public void SetContentView(int layoutResID) => Window.DecorView = LayoutInflater.Inflate(layoutResID, null);
        public T FindViewById<T>(int id) where T : View => Window.DecorView?.FindViewById<T>(id);
        /// <summary>
        /// Removes the activity at once; Android finishes it asynchronously.
        /// </summary>
        public virtual void Finish() => Host.Device.Finish(this);
        public void RegisterForContextMenu(View view) => ContextMenuViews.Add(view);

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { }
        public virtual bool OnContextItemSelected(IMenuItem item) => false;
    }
}

namespace Android.OS
{
    public class Bundle { }

    public static class Build
    {
        /// <summary>
        /// Fixed value here; Android gives the real device's name.
        /// </summary>
        public static string Device => "standin";
        public static string Serial => "unknown";
    }

    public static class Environment
    {
        /// <summary>
        /// Points into the device folder on this machine, not at the phone's shared storage as
        /// Android's does.
        /// </summary>
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(System.IO.Path.Combine(Host.Device.Folder, "sdcard"));
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path) { Path = path; }
        public string Path { get; }
    }
}

namespace Java.Lang
{
    public interface ICharSequence { }

    public class String : ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value; }
        public override string ToString() => value;
    }
}
