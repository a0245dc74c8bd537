// A stand-in for Android's C# API (Mono.Android), so that the app runs on Mono here.
// This file: Android.Views - views, view groups, the layout inflater and the window.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.StandIn;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
            Id = -1;
            Enabled = true;
        }

        public Context Context { get; private set; }

        public int Id { get; set; }

        public Java.Lang.Object Tag { get; set; }

        public bool Enabled { get; set; }

        public ViewGroup Parent { get; internal set; }

        public event EventHandler Click;

        /// <summary>Raises Click when the view is enabled; true when a handler ran.</summary>
        public virtual bool PerformClick()
        {
            EventHandler click = Click;
            if (!Enabled || click == null)
            {
                return false;
            }
            click(this, EventArgs.Empty);
            return true;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        /// <summary>Searches this view and its subtree, depth-first; null when absent.</summary>
        public View FindViewById(int id)
        {
            if (id == -1)
            {
                return null;
            }
            if (Id == id)
            {
                return this;
            }
            var group = this as ViewGroup;
            if (group != null)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    View found = group.GetChildAt(i).FindViewById(id);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
    }

    public abstract class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount
        {
            get { return children.Count; }
        }

        public View GetChildAt(int index)
        {
            return index >= 0 && index < children.Count ? children[index] : null;
        }

        public virtual void AddView(View child)
        {
            if (child.Parent != null)
            {
                throw new InvalidOperationException("The specified child already has a parent. You must call RemoveView() on the child's parent first.");
            }
            children.Add(child);
            child.Parent = this;
        }

        public void RemoveView(View view)
        {
            if (children.Remove(view))
            {
                view.Parent = null;
            }
        }

        public void RemoveAllViews()
        {
            foreach (View child in children)
            {
                child.Parent = null;
            }
            children.Clear();
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;

        internal LayoutInflater(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// Makes the views of a layout. With a root, the view is added to it and the root is
        /// returned, as Android does.
        /// </summary>
        public View Inflate(int resource, ViewGroup root)
        {
            View view = AppResources.Of(context).Inflate(resource, context);
            if (root == null)
            {
                return view;
            }
            root.AddView(view);
            return root;
        }
    }

    public class Window : Java.Lang.Object
    {
        readonly Activity activity;

        internal Window(Activity activity)
        {
            this.activity = activity;
        }

        /// <summary>The root of the activity's content.</summary>
        public View DecorView
        {
            get { return activity.content; }
        }

        public void SetTitle(string title)
        {
            activity.Title = title;
        }
    }
}
