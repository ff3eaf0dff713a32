// Stand-in for Android.Views: views, the layout inflater that builds them from the app's packed layouts, menus and the window.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Java.Lang;

namespace Android.Views
{
    public class View
    {
        public int Id { get; set; } = -1;
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public event EventHandler Click;
        /// <summary>
        /// Only reports Focusable; no view takes focus here, unlike Android.
        /// </summary>
        public bool RequestFocus() => Focusable;

        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public virtual T FindViewById<T>(int id) where T : View => Id == id ? (T)(object)this : null;
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();
        public int ChildCount => children.Count;
        public View GetChildAt(int index) => children[index];
        public void AddView(View child) => children.Add(child);

        public override T FindViewById<T>(int id) =>
            base.FindViewById<T>(id) ?? children.Select(c => c.FindViewById<T>(id)).FirstOrDefault(v => v != null);
    }

    // Builds views from layout/NAME.axml: the element name gives the class, android:id and android:text are read.
    public class LayoutInflater
    {
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        readonly Resources resources;
        internal LayoutInflater(Context context) { resources = context.Resources; }

        /// <summary>
        /// root is ignored, so nothing is attached to it as Android's Inflate does for a non-null
        /// root.
        /// </summary>
        public View Inflate(int resource, ViewGroup root) =>
            Build(resources.Xml("layout/" + resources.Name("Layout", resource) + ".axml").Root);

        View Build(XElement element)
        {
            var assembly = typeof(View).Assembly;
            var type = assembly.GetType("Android.Widget." + element.Name.LocalName) ?? assembly.GetType("Android.Views." + element.Name.LocalName);
            var view = (View)Activator.CreateInstance(type);
            var id = (string)element.Attribute(A + "id");
            if (id != null)
                view.Id = resources.GetIdentifier(id.Substring(id.IndexOf('/') + 1), "id", null);
            var text = (string)element.Attribute(A + "text");
            if (text != null)
                ((Android.Widget.TextView)view).Text = text.StartsWith("@string/")
                    ? resources.GetString(resources.GetIdentifier(text.Substring(8), "string", null)) : text;
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Build(child));
            return view;
        }
    }

    [Flags]
    public enum WindowManagerFlags { Fullscreen = 1024 }

    public class Window
    {
        public View DecorView { get; internal set; }
        // A console has no status bar to hide.
        public void AddFlags(WindowManagerFlags flags) { }
    }

    public interface IContextMenuContextMenuInfo { }

    public interface IMenuItem
    {
        ICharSequence TitleFormatted { get; }
        IContextMenuContextMenuInfo MenuInfo { get; }
    }

    public interface IMenu
    {
        IMenuItem Add(ICharSequence title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
    }

    public interface IContextMenu : IMenu
    {
        IContextMenu SetHeaderTitle(string title);
    }

    class MenuItem : IMenuItem
    {
        public ICharSequence TitleFormatted { get; set; }
        public IContextMenuContextMenuInfo MenuInfo { get; set; }
        public override string ToString() => TitleFormatted.ToString();
    }

    class Menu : IContextMenu
    {
        public readonly List<MenuItem> Items = new List<MenuItem>();

        public IMenuItem Add(ICharSequence title)
        {
            var item = new MenuItem { TitleFormatted = title };
            Items.Add(item);
            return item;
        }

        /// <summary>
        /// groupId, itemId and order are ignored; items stay in the order added, unlike Android,
        /// which sorts them by order.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title) => Add(new Java.Lang.String(title));
        public IContextMenu SetHeaderTitle(string title) => this;
    }
}
