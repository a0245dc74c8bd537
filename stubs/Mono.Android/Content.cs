// A stand-in for Android's C# API (Mono.Android), so that the app runs on Mono here.
// This file: Android.Content - contexts, intents, dialog clicks, config changes,
// resources and assets.
using System;
using System.IO;
using Android.OS;
using Android.StandIn;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        public Intent()
        {
        }

        /// <summary>
        /// The package context is ignored here; Android uses it to name the component's package.
        /// </summary>
        public Intent(Context packageContext, System.Type type)
        {
            Component = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        /// <summary>The activity class that the intent names, or null.</summary>
        internal System.Type Component { get; private set; }

        public string Action { get; set; }

        public string Type { get; private set; }

        /// <summary>The extras, or null when none was put.</summary>
        public Bundle Extras { get; private set; }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, long value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, bool value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, string value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, string[] value)
        {
            return Put(name, value);
        }

        /// <summary>
        /// Extras hands out the intent's own Bundle here, while Android's getExtras returns a copy.
        /// </summary>
        Intent Put(string name, object value)
        {
            if (Extras == null)
            {
                Extras = new Bundle();
            }
            Extras.Put(name, value);
            return this;
        }

        public int GetIntExtra(string name, int defaultValue)
        {
            object value = Extras == null ? null : Extras.Get(name);
            return value is int ? (int)value : defaultValue;
        }

        public string GetStringExtra(string name)
        {
            return Extras == null ? null : Extras.Get(name) as string;
        }

        public string[] GetStringArrayExtra(string name)
        {
            return Extras == null ? null : Extras.Get(name) as string[];
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; private set; }
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3
    }
}

namespace Android.Content.PM
{
    /// <summary>
    /// Only some of Android's flags are defined here; Density and FontScale, for example, are
    /// missing.
    /// </summary>
    [Flags]
    public enum ConfigChanges
    {
        Mcc = 0x1,
        Mnc = 0x2,
        Locale = 0x4,
        Touchscreen = 0x8,
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Navigation = 0x40,
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800,
        LayoutDirection = 0x2000
    }
}

namespace Android.Content.Res
{
    /// <summary>Reads the app's Resources/values/*.xml.</summary>
    public class Resources : Java.Lang.Object
    {
        readonly AppResources app;

        internal Resources(AppResources app)
        {
            this.app = app;
        }

        public int GetInteger(int id)
        {
            return app.GetInteger(id);
        }

        public string GetString(int id)
        {
            return app.GetString(id);
        }
    }

    /// <summary>Opens the files of the app's Assets folder.</summary>
    public class AssetManager : Java.Lang.Object
    {
        readonly AppResources app;

        internal AssetManager(AppResources app)
        {
            this.app = app;
        }

        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(app.Folder, "Assets", fileName));
        }
    }
}
