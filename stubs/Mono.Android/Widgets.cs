// Stand-in for Android.Widget and the drawables and framework resources that the app uses.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public string Text { get; set; } = "";
        /// <summary>
        /// Empty here; Android selects all the text when the field gains focus.
        /// </summary>
        public void SetSelectAllOnFocus(bool selectAllOnFocus) { }
    }

    public class EditText : TextView { }

    public class Button : TextView { }

    // A click toggles the box, then raises Click.
    public class CheckBox : Button
    {
        public bool Checked { get; set; }

        public override bool PerformClick()
        {
            Checked = !Checked;
            return base.PerformClick();
        }
    }

    public class ImageView : View
    {
        public Drawable Drawable { get; private set; }
        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
    }

    public class LinearLayout : ViewGroup { }

    public abstract class BaseAdapter
    {
        public abstract int Count { get; }
        public abstract object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override object GetItem(int position) => this[position];
    }

    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        readonly IList<T> objects;
        /// <summary>
        /// context and textViewResourceId are ignored; GetView always builds a fresh TextView
        /// rather than one from the given layout.
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) { this.objects = objects; }
        public void SetDropDownViewResource(int resource) { }
        public override int Count => objects.Count;
        public override T this[int position] => objects[position];
        public override long GetItemId(int position) => position;
        public override View GetView(int position, View convertView, ViewGroup parent) => new TextView { Text = objects[position]?.ToString() };
    }

    public class AdapterView : ViewGroup
    {
        public virtual BaseAdapter Adapter { get; set; }
        public object GetItemAtPosition(int position) => Adapter.GetItem(position);

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
        }

        public class AdapterContextMenuInfo : IContextMenuContextMenuInfo
        {
            public AdapterContextMenuInfo(View targetView, int position, long id) { TargetView = targetView; Position = position; Id = id; }
            public View TargetView { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public class ListView : AdapterView
    {
        public event EventHandler<ItemClickEventArgs> ItemClick;

        public bool PerformItemClick(View view, int position, long id)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return ItemClick != null;
        }
    }

    // Selects the first entry when it gets an adapter, as Android does on its first layout.
    public class Spinner : AdapterView
    {
        BaseAdapter adapter;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public int SelectedItemPosition { get; private set; } = -1;

        public override BaseAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                if (value.Count > 0)
                    SetSelection(0);
            }
        }

        public void SetSelection(int position)
        {
            SelectedItemPosition = position;
            // Raises ItemSelected on every call, even for the position already picked; Android
            // reports only a change.
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, adapter.GetItemId(position)));
        }
    }

    public enum ToastLength { Short, Long }

    public class Toast
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        /// <summary>
        /// The duration is ignored; the device records the text when Show is called.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public void Show() => Host.Device.Toast(text);
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable { }
}

namespace Android
{
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleSpinnerItem = 0x01090008;
            public const int SimpleSpinnerDropDownItem = 0x01090009;
        }
    }
}
