// A stand-in for Android's C# API (Mono.Android), so that the app runs on Mono here.
// This file: Java.Lang.Object, the resource id manager, text size units and colours.
using System;

namespace Java.Lang
{
    /// <summary>
    /// The base of Android's objects. A string converts to it implicitly, as in Xamarin, and
    /// ToString() gives the string back.
    /// </summary>
    public class Object : IDisposable
    {
        readonly string text;

        public Object()
        {
        }

        Object(string text)
        {
            this.text = text;
        }

        public virtual void Dispose()
        {
        }

        public override string ToString()
        {
            return text ?? base.ToString();
        }

        public static implicit operator Object(string value)
        {
            return value == null ? null : new Object(value);
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// Resource ids are the constants in the app's Resource class; nothing to update here.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        Color(uint argb)
        {
            this.argb = unchecked((int)argb);
        }

        public static Color Black { get { return new Color(0xFF000000); } }
        public static Color White { get { return new Color(0xFFFFFFFF); } }
        public static Color Green { get { return new Color(0xFF00FF00); } }
        public static Color Red { get { return new Color(0xFFFF0000); } }
        public static Color Blue { get { return new Color(0xFF0000FF); } }
        public static Color Gray { get { return new Color(0xFF888888); } }

        public int ToArgb()
        {
            return argb;
        }
    }
}
