// A stand-in for Android's C# API (Mono.Android), so that the app runs on Mono here.
// This file: Android.Widget - text views, buttons, check boxes, radio buttons and groups,
// layouts, adapters, lists and spinners - and Android.Webkit's WebView.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.StandIn;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context)
        {
            TextSize = 14;
            CurrentTextColor = Color.Black.ToArgb();
        }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; }
        }

        public float TextSize { get; set; }

        public int CurrentTextColor { get; private set; }

        public void SetTextSize(ComplexUnitType unit, float size)
        {
            // The unit is ignored here. Android converts the size to pixels, and TextSize then
            // reads back in pixels.
            TextSize = size;
        }

        public void SetTextColor(Color color)
        {
            CurrentTextColor = color.ToArgb();
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public abstract class CompoundButton : Button
    {
        bool isChecked;

        protected CompoundButton(Context context) : base(context)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>Raises CheckedChange only when the value changes.</summary>
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                EventHandler<CheckedChangeEventArgs> handler = CheckedChange;
                if (handler != null)
                {
                    handler(this, new CheckedChangeEventArgs(value));
                }
                CheckedChanged();
            }
        }

        internal virtual void CheckedChanged()
        {
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; private set; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public override bool PerformClick()
        {
            // A disabled check box does not toggle here; Android's CompoundButton.performClick
            // toggles whatever the enabled state.
            if (Enabled)
            {
                Checked = !Checked;
            }
            return base.PerformClick();
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public override bool PerformClick()
        {
            if (Enabled)
            {
                Checked = true;
            }
            return base.PerformClick();
        }

        internal override void CheckedChanged()
        {
            var group = Parent as RadioGroup;
            if (group != null)
            {
                group.ButtonChanged(this);
            }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }
    }

    public class ScrollView : ViewGroup
    {
        public ScrollView(Context context) : base(context)
        {
        }
    }

    /// <summary>
    /// Keeps one of its RadioButton children checked: checking one unchecks the others and
    /// raises CheckedChange with its Id.
    /// </summary>
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context)
        {
            CheckedRadioButtonId = -1;
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public int CheckedRadioButtonId { get; private set; }

        public override void AddView(View child)
        {
            base.AddView(child);
            var button = child as RadioButton;
            if (button != null && button.Checked)
            {
                ButtonChanged(button);
            }
        }

        internal void ButtonChanged(RadioButton button)
        {
            if (!button.Checked)
            {
                if (CheckedRadioButtonId == button.Id)
                {
                    CheckedRadioButtonId = -1;
                }
                return;
            }
            for (int i = 0; i < ChildCount; i++)
            {
                var other = GetChildAt(i) as RadioButton;
                if (other != null && other != button)
                {
                    other.Checked = false;
                }
            }
            CheckedRadioButtonId = button.Id;
            EventHandler<CheckedChangeEventArgs> handler = CheckedChange;
            if (handler != null)
            {
                handler(this, new CheckedChangeEventArgs(button.Id));
            }
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId)
            {
                CheckedId = checkedId;
            }

            public int CheckedId { get; private set; }
        }
    }

    public interface IAdapter
    {
        int Count { get; }

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public interface ISpinnerAdapter : IAdapter
    {
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        // The lists and spinners that show this adapter.
        internal readonly List<AdapterView> shownBy = new List<AdapterView>();

        public abstract int Count { get; }

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        /// <summary>Rebuilds the rows of the lists showing this adapter.</summary>
        public virtual void NotifyDataSetChanged()
        {
            foreach (AdapterView view in shownBy.ToList())
            {
                view.Rebuild();
            }
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    /// <summary>
    /// Shows each item's ToString() in a row made from a layout whose root is a TextView.
    /// </summary>
    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        readonly Context context;
        readonly int resource;
        readonly IList<T> objects;

        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
        {
            this.context = context;
            resource = textViewResourceId;
            this.objects = objects;
        }

        public override int Count
        {
            get { return objects.Count; }
        }

        public override T this[int position]
        {
            get { return objects[position]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? AppResources.Of(context).Inflate(resource, context);
            var text = view as TextView;
            if (text == null)
            {
                throw new InvalidOperationException("ArrayAdapter requires the resource ID to be a TextView");
            }
            text.Text = this[position].ToString();
            return view;
        }
    }

    /// <summary>
    /// AddView works on this class here, while Android's AdapterView throws
    /// UnsupportedOperationException from AddView.
    /// </summary>
    public abstract class AdapterView : ViewGroup
    {
        IAdapter shown;

        protected AdapterView(Context context) : base(context)
        {
        }

        internal IAdapter Shown
        {
            get { return shown; }
            set
            {
                var old = shown as BaseAdapter;
                if (old != null)
                {
                    old.shownBy.Remove(this);
                }
                shown = value;
                var adapter = value as BaseAdapter;
                if (adapter != null)
                {
                    adapter.shownBy.Add(this);
                }
                Rebuild();
            }
        }

        /// <summary>Makes one row view per position, from GetView(position, null, this).</summary>
        internal virtual void Rebuild()
        {
            RemoveAllViews();
            if (shown == null)
            {
                return;
            }
            // Every position gets a row here, with no recycling. Android's ListView makes only the
            // visible rows and passes old rows back as convertView.
            for (int i = 0; i < shown.Count; i++)
            {
                AddView(shown.GetView(i, null, this));
            }
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context) : base(context)
        {
        }

        public IListAdapter Adapter
        {
            get { return (IListAdapter)Shown; }
            set { Shown = value; }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public bool PerformItemClick(View view, int position, long id)
        {
            EventHandler<ItemClickEventArgs> handler = ItemClick;
            if (handler == null)
            {
                return false;
            }
            handler(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }
    }

    public class Spinner : AdapterView
    {
        int selected = -1;

        public Spinner(Context context) : base(context)
        {
        }

        public ISpinnerAdapter Adapter
        {
            get { return (ISpinnerAdapter)Shown; }
            set
            {
                selected = -1;
                Shown = value;
            }
        }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        /// <summary>-1 while there are no entries; 0 once an adapter with rows is set.</summary>
        public int SelectedItemPosition
        {
            get { return selected; }
        }

        /// <summary>Raises ItemSelected only when the position changes.</summary>
        public void SetSelection(int position)
        {
            if (position == selected)
            {
                return;
            }
            selected = position;
            // ItemSelected is raised at once here; Android raises it later, during layout.
            EventHandler<ItemSelectedEventArgs> handler = ItemSelected;
            if (handler != null)
            {
                handler(this, new ItemSelectedEventArgs(this, GetChildAt(position), position, Shown.GetItemId(position)));
            }
        }

        internal override void Rebuild()
        {
            base.Rebuild();
            if (ChildCount == 0)
            {
                selected = -1;
            }
            else if (selected < 0 || selected >= ChildCount)
            {
                // Position 0 is taken silently here; Android also raises ItemSelected for it once
                // the spinner is laid out.
                selected = 0;
            }
        }
    }
}

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        public WebView(Context context) : base(context)
        {
            Settings = new WebSettings();
        }

        public WebSettings Settings { get; private set; }

        /// <summary>The data of the last LoadDataWithBaseURL, for the host to show.</summary>
        public string LoadedData { get; private set; }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            // Only the data is kept; the base URL, type, encoding and history URL are ignored, and
            // nothing is rendered.
            LoadedData = data;
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings()
        {
        }

        public bool UseWideViewPort { get; set; }

        public bool BuiltInZoomControls { get; set; }

        public void SetSupportZoom(bool support)
        {
            // Nothing zooms here.
        }
    }
}
