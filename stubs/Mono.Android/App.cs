// A stand-in for Android's C# API (Mono.Android), so that the app runs on Mono here.
// This file: Android.App - activities, their attribute and result codes, and dialogs.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    /// <summary>
    /// Carries only five properties, those the app and the host read; Xamarin's ActivityAttribute
    /// has many more, such as Name and LaunchMode.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1
    }

    /// <summary>
    /// A screen. The device (Android.StandIn.Device) creates it, calls OnCreate and
    /// OnAttachedToWindow, and keeps it on its stack until Finish().
    /// </summary>
    public class Activity : Context
    {
        internal View content;
        internal Activity caller;
        internal int requestCode;
        internal bool forResult;
        internal Result resultCode = Result.Canceled;
        internal Intent resultData;

        Resources resources;
        AssetManager assets;
        LayoutInflater inflater;
        Window window;

        public Activity()
        {
            var attribute = (ActivityAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ActivityAttribute));
            // With no Label the title here is the class name; Android falls back to the
            // application's label.
            Title = attribute != null && attribute.Label != null ? attribute.Label : GetType().Name;
        }

        public Intent Intent { get; set; }

        public string Title { get; set; }

        public bool IsFinishing { get; private set; }

        public Resources Resources
        {
            get { return resources ?? (resources = new Resources(AppResources.Of(this))); }
        }

        public AssetManager Assets
        {
            get { return assets ?? (assets = new AssetManager(AppResources.Of(this))); }
        }

        public LayoutInflater LayoutInflater
        {
            get { return inflater ?? (inflater = new LayoutInflater(this)); }
        }

        public Window Window
        {
            get { return window ?? (window = new Window(this)); }
        }

        /// <summary>
        /// OnCreate, OnAttachedToWindow, OnBackPressed and OnActivityResult are the only lifecycle
        /// hooks here; unlike Android, there is no OnStart, OnResume, OnPause or OnDestroy.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual void OnAttachedToWindow()
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        internal void Create()
        {
            // savedInstanceState is always null in this stub, whereas Android passes the saved
            // bundle when it re-creates an activity.
            OnCreate(null);
        }

        internal void ActivityResult(int code, Result result, Intent data)
        {
            OnActivityResult(code, result, data);
        }

        public void SetContentView(int layoutResID)
        {
            content = AppResources.Of(this).Inflate(layoutResID, this);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public View FindViewById(int id)
        {
            return content == null ? null : content.FindViewById(id);
        }

        public void StartActivity(Intent intent)
        {
            Device.Launch(this, intent, -1, false);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Device.Launch(this, intent, requestCode, true);
        }

        public void SetResult(Result resultCode)
        {
            SetResult(resultCode, null);
        }

        public void SetResult(Result resultCode, Intent data)
        {
            this.resultCode = resultCode;
            resultData = data;
        }

        public void Finish()
        {
            if (IsFinishing)
            {
                return;
            }
            IsFinishing = true;
            Device.Finished(this);
        }
    }

    public class Dialog : Java.Lang.Object
    {
        internal readonly Context owner;
        internal bool cancelable = true;

        public Dialog(Context context)
        {
            owner = context;
        }

        public bool IsShowing { get; private set; }

        public void Show()
        {
            if (IsShowing)
            {
                return;
            }
            IsShowing = true;
            Device.DialogShown(this);
        }

        public void Dismiss()
        {
            if (!IsShowing)
            {
                return;
            }
            IsShowing = false;
            Device.DialogDismissed(this);
        }
    }

    public class AlertDialog : Dialog
    {
        // Indexed by -which - 1: Positive, Negative, Neutral.
        readonly Button[] buttons = new Button[3];

        AlertDialog(Context context, Builder builder) : base(context)
        {
            Message = builder.message;
            Title = builder.title;
            cancelable = builder.cancelable;
            var texts = new List<string>();
            for (int i = 0; i < 3; i++)
            {
                if (builder.texts[i] == null)
                {
                    continue;
                }
                int which = -i - 1;
                EventHandler<DialogClickEventArgs> handler = builder.handlers[i];
                var button = new Button(context);
                button.Text = builder.texts[i];
                button.Click += delegate
                {
                    Dismiss();
                    if (handler != null)
                    {
                        handler(this, new DialogClickEventArgs(which));
                    }
                };
                buttons[i] = button;
                texts.Add(builder.texts[i]);
            }
            ButtonTexts = texts.AsReadOnly();
        }

        public string Message { get; private set; }

        public string Title { get; private set; }

        /// <summary>
        /// The texts of the buttons, positive, negative, neutral, those that were set.
        /// </summary>
        public IList<string> ButtonTexts { get; private set; }

        public Button GetButton(int whichButton)
        {
            int i = -whichButton - 1;
            return i >= 0 && i < 3 ? buttons[i] : null;
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            internal string message;
            internal string title;
            internal bool cancelable = true;
            internal readonly string[] texts = new string[3];
            internal readonly EventHandler<DialogClickEventArgs>[] handlers = new EventHandler<DialogClickEventArgs>[3];

            public Builder(Context context)
            {
                this.context = context;
            }

            public Builder SetMessage(string message)
            {
                this.message = message;
                return this;
            }

            public Builder SetTitle(string title)
            {
                this.title = title;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                this.cancelable = cancelable;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return SetButton(0, text, handler);
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return SetButton(1, text, handler);
            }

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return SetButton(2, text, handler);
            }

            Builder SetButton(int index, string text, EventHandler<DialogClickEventArgs> handler)
            {
                texts[index] = text;
                handlers[index] = handler;
                return this;
            }

            public AlertDialog Create()
            {
                return new AlertDialog(context, this);
            }

            public AlertDialog Show()
            {
                AlertDialog dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}
