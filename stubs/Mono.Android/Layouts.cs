// A stand-in for Android's C# API (Mono.Android), so that the app runs on Mono here.
// This file plays Android's resource system: the app's Resource class gives the names of
// ids, layouts, integers and strings; the files are the ones the app's build copies beside
// its assembly (Resources/layout/NAME.axml, Resources/values/*.xml, Assets/).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.StandIn
{
    internal sealed class AppResources
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        static readonly string[] ViewNamespaces = { "Android.Widget", "Android.Webkit", "Android.Views" };
        static readonly Dictionary<Assembly, AppResources> known = new Dictionary<Assembly, AppResources>();

        readonly Assembly app;
        readonly Type resource;
        readonly Dictionary<string, List<KeyValuePair<string, int>>> constants = new Dictionary<string, List<KeyValuePair<string, int>>>();

        AppResources(Assembly app)
        {
            this.app = app;
            Type[] types;
            try
            {
                types = app.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            resource = types.FirstOrDefault(t => t.Name == "Resource" && !t.IsNested);
            Folder = Path.GetDirectoryName(app.Location);
            if (!Directory.Exists(Path.Combine(Folder, "Resources")))
            {
                // A shadow-copied assembly: its files stay where it was built.
                string original = Path.GetDirectoryName(new Uri(app.CodeBase).LocalPath);
                if (Directory.Exists(Path.Combine(original, "Resources")))
                {
                    Folder = original;
                }
            }
        }

        /// <summary>The folder holding the app's Resources and Assets.</summary>
        internal string Folder { get; private set; }

        internal static AppResources Of(Assembly app)
        {
            AppResources found;
            if (!known.TryGetValue(app, out found))
            {
                found = new AppResources(app);
                known[app] = found;
            }
            return found;
        }

        /// <summary>The resources of the activity's assembly, or else of the started app.</summary>
        internal static AppResources Of(Context context)
        {
            var activity = context as Activity;
            Assembly app = activity != null ? activity.GetType().Assembly : Device.AppAssembly;
            if (app == null)
            {
                throw new InvalidOperationException("no app: no activity has been started");
            }
            return Of(app);
        }

        List<KeyValuePair<string, int>> Constants(string kind)
        {
            List<KeyValuePair<string, int>> list;
            if (!constants.TryGetValue(kind, out list))
            {
                list = new List<KeyValuePair<string, int>>();
                Type nested = resource == null ? null : resource.GetNestedType(kind);
                if (nested != null)
                {
                    foreach (FieldInfo field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (field.FieldType == typeof(int))
                        {
                            list.Add(new KeyValuePair<string, int>(field.Name, (int)field.GetValue(null)));
                        }
                    }
                }
                constants[kind] = list;
            }
            return list;
        }

        /// <summary>The name of the Resource.KIND constant with this value, or null.</summary>
        internal string Name(string kind, int value)
        {
            foreach (KeyValuePair<string, int> constant in Constants(kind))
            {
                if (constant.Value == value)
                {
                    return constant.Key;
                }
            }
            return null;
        }

        /// <summary>The value of the constant Resource.KIND.NAME, or -1.</summary>
        internal int Value(string kind, string name)
        {
            foreach (KeyValuePair<string, int> constant in Constants(kind))
            {
                if (constant.Key == name)
                {
                    return constant.Value;
                }
            }
            return -1;
        }

        string NameOrThrow(string kind, int value)
        {
            string name = Name(kind, value);
            if (name == null)
            {
                string where = resource == null ? "no class Resource in " + app.GetName().Name : "no Resource." + kind;
                throw new InvalidOperationException(where + " has the value " + value);
            }
            return name;
        }

        internal View Inflate(int layoutId, Context context)
        {
            string name = NameOrThrow("Layout", layoutId);
            string path = Path.Combine(Folder, "Resources", "layout", name + ".axml");
            if (!File.Exists(path))
            {
                throw new InvalidOperationException("layout " + name + ": no file " + path);
            }
            return MakeView(XDocument.Load(path).Root, name, context);
        }

        View MakeView(XElement element, string layout, Context context)
        {
            // Only non-abstract View classes in these three namespaces are found by a bare tag.
            // Android also takes a fully qualified class name as the tag.
            string tag = element.Name.LocalName;
            ConstructorInfo constructor = null;
            foreach (string ns in ViewNamespaces)
            {
                Type type = typeof(View).Assembly.GetType(ns + "." + tag);
                if (type != null && typeof(View).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    constructor = type.GetConstructor(new[] { typeof(Context) });
                    break;
                }
            }
            if (constructor == null)
            {
                throw new InvalidOperationException("layout " + layout + ": unknown element " + tag);
            }
            var view = (View)constructor.Invoke(new object[] { context });

            var id = (string)element.Attribute(AndroidNs + "id");
            if (id != null)
            {
                string idName = id.StartsWith("@+id/", StringComparison.Ordinal) ? id.Substring(5)
                    : id.StartsWith("@id/", StringComparison.Ordinal) ? id.Substring(4) : null;
                if (idName == null)
                {
                    throw new InvalidOperationException("layout " + layout + ": cannot read the id " + id);
                }
                view.Id = Value("Id", idName);
                if (view.Id == -1)
                {
                    throw new InvalidOperationException("layout " + layout + ": no Resource.Id." + idName);
                }
            }

            // Of the attributes, only android:id and android:text are read here. Android applies
            // every attribute, such as sizes, colours and visibility.
            var text = (string)element.Attribute(AndroidNs + "text");
            var textView = view as TextView;
            if (text != null && textView != null)
            {
                if (text.StartsWith("@string/", StringComparison.Ordinal))
                {
                    string stringName = text.Substring(8);
                    text = ReadValue("string", stringName);
                    if (text == null)
                    {
                        throw new InvalidOperationException("layout " + layout + ": no string " + stringName + " in Resources/values");
                    }
                }
                textView.Text = text;
            }

            var group = view as ViewGroup;
            foreach (XElement child in element.Elements())
            {
                if (group == null)
                {
                    throw new InvalidOperationException("layout " + layout + ": " + tag + " cannot hold " + child.Name.LocalName);
                }
                group.AddView(MakeView(child, layout, context));
            }
            return view;
        }

        /// <summary>
        /// The text of &lt;TAG name="NAME"&gt; in Resources/values/*.xml, or null.
        /// </summary>
        string ReadValue(string tag, string name)
        {
            string folder = Path.Combine(Folder, "Resources", "values");
            if (!Directory.Exists(folder))
            {
                return null;
            }
            // The first match in file-name order wins here; Android's build rejects a resource
            // name that is defined twice.
            foreach (string file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
            {
                foreach (XElement element in XDocument.Load(file).Root.Elements(tag))
                {
                    if ((string)element.Attribute("name") == name)
                    {
                        return tag == "string" ? Unescape(element.Value) : element.Value.Trim();
                    }
                }
            }
            return null;
        }

        /// <summary>Android's string escapes: surrounding quotes, \n, \t, \' and \".</summary>
        static string Unescape(string value)
        {
            if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
            {
                value = value.Substring(1, value.Length - 2);
            }
            var result = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (c == '\\' && i + 1 < value.Length)
                {
                    i++;
                    c = value[i] == 'n' ? '\n' : value[i] == 't' ? '\t' : value[i];
                }
                result.Append(c);
            }
            return result.ToString();
        }

        internal int GetInteger(int id)
        {
            string name = NameOrThrow("Integer", id);
            string value = ReadValue("integer", name);
            if (value == null)
            {
                throw new InvalidOperationException("no integer " + name + " in Resources/values");
            }
            return int.Parse(value, CultureInfo.InvariantCulture);
        }

        internal string GetString(int id)
        {
            string name = NameOrThrow("String", id);
            string value = ReadValue("string", name);
            if (value == null)
            {
                throw new InvalidOperationException("no string " + name + " in Resources/values");
            }
            return value;
        }
    }
}
