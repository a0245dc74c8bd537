// The start: a console program that plays the phone for the app on Mono. It starts the
// app's launcher activity, prints the screen, and reads one command a line (tap, type, item,
// dialog, back, wait, quit), printing the screen again after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Graphics;
using Android.StandIn;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace AndroidHost
{
    public static class Phone
    {
        public static int Main(string[] args)
        {
            return Run(Console.In, Console.Out);
        }

        /// <summary>
        /// Starts the launcher and runs the commands read from input until its end or quit.
        /// Returns 0, or 1 when the app stopped with an exception.
        /// </summary>
        public static int Run(TextReader input, TextWriter output)
        {
            Device.Reset();
            try
            {
                Type launcher = typeof(CCNPSwitch.Resource).Assembly.GetTypes().FirstOrDefault(IsLauncher);
                if (launcher == null)
                {
                    output.WriteLine("the app has no activity with MainLauncher = true");
                    return 1;
                }
                Device.Start(launcher);
                Device.DeliverTimers();
                output.WriteLine(Screen());
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line == "quit")
                    {
                        break;
                    }
                    output.WriteLine("> " + line);
                    try
                    {
                        Command(line);
                    }
                    catch (RefusedException e)
                    {
                        output.WriteLine(e.Message);
                    }
                    output.WriteLine(Screen());
                }
                return 0;
            }
            catch (Exception e)
            {
                output.WriteLine("the app stopped: " + e);
                return 1;
            }
        }

        static bool IsLauncher(Type type)
        {
            var attribute = (ActivityAttribute)Attribute.GetCustomAttribute(type, typeof(ActivityAttribute));
            return typeof(Activity).IsAssignableFrom(type) && attribute != null && attribute.MainLauncher;
        }

        /// <summary>
        /// Runs one command, with the timer callbacks that are due delivered before and after it.
        /// A command that cannot be done throws with a message saying why; the app's own
        /// exceptions pass through.
        /// </summary>
        public static void Command(string line)
        {
            Device.DeliverTimers();
            Do(line.Trim());
            Device.DeliverTimers();
        }

        static void Do(string line)
        {
            string verb = FirstWord(line);
            string rest = line.Substring(verb.Length).Trim();
            switch (verb)
            {
                case "":
                case "quit":
                    return;
                case "tap":
                    NoDialog();
                    Find(rest).PerformClick();
                    return;
                case "type":
                    NoDialog();
                    TypeText(rest);
                    return;
                case "item":
                    NoDialog();
                    Item(rest);
                    return;
                case "dialog":
                    DialogButton(rest);
                    return;
                case "back":
                    Device.Back();
                    return;
                case "wait":
                    double seconds;
                    if (!double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    {
                        throw new RefusedException("wait takes a number of seconds");
                    }
                    Device.Wait(seconds);
                    return;
                default:
                    throw new RefusedException("unknown command " + verb + " (tap, type, item, dialog, back, wait, quit)");
            }
        }

        static string FirstWord(string text)
        {
            int space = text.IndexOf(' ');
            return space < 0 ? text : text.Substring(0, space);
        }

        static void NoDialog()
        {
            if (Device.Dialog != null)
            {
                throw new RefusedException("a dialog is open");
            }
        }

        static void TypeText(string rest)
        {
            string name = FirstWord(rest);
            string text = rest.Length > name.Length ? rest.Substring(name.Length + 1) : "";
            var edit = Find(name) as EditText;
            if (edit == null)
            {
                throw new RefusedException(name + " is not an edit field");
            }
            if (!edit.Enabled)
            {
                throw new RefusedException(name + " is disabled");
            }
            edit.Text = text;
        }

        static void Item(string rest)
        {
            string name = FirstWord(rest);
            int n;
            if (!int.TryParse(rest.Substring(name.Length).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
            {
                throw new RefusedException("item takes a list name and a row number");
            }
            View view = Find(name);
            var list = view as AdapterView;
            if (list == null)
            {
                throw new RefusedException(name + " is neither a list nor a spinner");
            }
            if (!list.Enabled)
            {
                throw new RefusedException(name + " is disabled");
            }
            if (n < 0 || n >= list.ChildCount)
            {
                throw new RefusedException(name + " has no row " + n);
            }
            var listView = list as ListView;
            var spinner = list as Spinner;
            if (listView != null)
            {
                listView.PerformItemClick(listView.GetChildAt(n), n, n);
            }
            else if (spinner != null)
            {
                spinner.SetSelection(n);
            }
        }

        static readonly int[] Whiches = { (int)Android.Content.DialogButtonType.Positive, (int)Android.Content.DialogButtonType.Negative, (int)Android.Content.DialogButtonType.Neutral };

        static void DialogButton(string text)
        {
            AlertDialog dialog = Device.Dialog;
            if (dialog == null)
            {
                throw new RefusedException("no dialog is open");
            }
            foreach (int which in Whiches)
            {
                Button button = dialog.GetButton(which);
                if (button != null && button.Text == text)
                {
                    button.PerformClick();
                    return;
                }
            }
            throw new RefusedException("the dialog has no button " + text);
        }

        /// <summary>
        /// The view of the top screen whose Resource.Id name is NAME, else whose text is NAME,
        /// else whose Id is the number NAME.
        /// </summary>
        static View Find(string name)
        {
            Activity top = Device.Top;
            if (top == null || top.Window.DecorView == null)
            {
                throw new RefusedException("no screen is open");
            }
            List<View> views = Tree(top.Window.DecorView).ToList();
            int id = Device.IdValue(name);
            View found = id == -1 ? null : views.FirstOrDefault(v => v.Id == id);
            if (found == null)
            {
                found = views.FirstOrDefault(v => v is TextView && ((TextView)v).Text == name);
            }
            int number;
            if (found == null && int.TryParse(name, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                found = views.FirstOrDefault(v => v.Id == number);
            }
            if (found == null)
            {
                throw new RefusedException("no view " + name);
            }
            return found;
        }

        static IEnumerable<View> Tree(View view)
        {
            yield return view;
            var group = view as ViewGroup;
            if (group != null)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    foreach (View child in Tree(group.GetChildAt(i)))
                    {
                        yield return child;
                    }
                }
            }
        }

        /// <summary>The text of the screen: title, views, the open dialog, handed intents.</summary>
        public static string Screen()
        {
            var screen = new StringBuilder();
            Activity top = Device.Top;
            if (top == null)
            {
                screen.AppendLine("(no screen: the app is closed)");
            }
            else
            {
                screen.AppendLine("== " + top.Title + " ==");
                if (top.Window.DecorView != null)
                {
                    Show(screen, top.Window.DecorView, 1);
                }
            }
            AlertDialog dialog = Device.Dialog;
            if (dialog != null)
            {
                screen.Append("dialog:");
                if (dialog.Title != null)
                {
                    screen.Append(" " + Quote(dialog.Title) + ":");
                }
                screen.Append(" " + Quote(dialog.Message));
                foreach (string text in dialog.ButtonTexts)
                {
                    screen.Append(" [" + text + "]");
                }
                screen.AppendLine();
            }
            foreach (Android.Content.Intent intent in Device.HandedToOtherApps)
            {
                screen.Append("handed to another app: " + intent.Action);
                if (intent.Type != null)
                {
                    screen.Append(" type " + intent.Type);
                }
                screen.AppendLine();
                if (intent.Extras != null)
                {
                    foreach (string key in intent.Extras.KeySet())
                    {
                        object value = intent.Extras.Get(key);
                        var array = value as string[];
                        screen.AppendLine("  " + key + ": " + (array != null ? string.Join(", ", array) : Convert.ToString(value, CultureInfo.InvariantCulture)));
                    }
                }
            }
            return screen.ToString().TrimEnd('\r', '\n');
        }

        static void Show(StringBuilder screen, View view, int depth)
        {
            string indent = new string(' ', 2 * depth);
            var parts = new List<string>();
            if (view.Id != -1)
            {
                parts.Add(Device.IdName(view.Id) ?? view.Id.ToString(CultureInfo.InvariantCulture));
            }
            parts.Add(view.GetType().Name);
            var text = view as TextView;
            if (text != null)
            {
                parts.Add(Quote(text.Text));
            }
            var compound = view as CompoundButton;
            if (compound != null)
            {
                parts.Add(compound.Checked ? "[x]" : "[ ]");
            }
            if (!view.Enabled)
            {
                parts.Add("(disabled)");
            }
            if (text != null && text.CurrentTextColor != Color.Black.ToArgb())
            {
                parts.Add("(color " + ColorName(text.CurrentTextColor) + ")");
            }
            var web = view as WebView;
            if (web != null && web.LoadedData != null)
            {
                parts.Add("data: " + Quote(web.LoadedData));
            }
            screen.AppendLine(indent + string.Join(" ", parts));

            var list = view as ListView;
            var spinner = view as Spinner;
            var group = view as ViewGroup;
            if (list != null)
            {
                for (int i = 0; i < list.ChildCount; i++)
                {
                    screen.AppendLine(indent + "  row " + i + ": " + RowText(list.GetChildAt(i)));
                }
            }
            else if (spinner != null)
            {
                for (int i = 0; i < spinner.ChildCount; i++)
                {
                    screen.AppendLine(indent + "  entry " + i + ": " + RowText(spinner.GetChildAt(i)) + (i == spinner.SelectedItemPosition ? " (selected)" : ""));
                }
            }
            else if (group != null)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    Show(screen, group.GetChildAt(i), depth + 1);
                }
            }
        }

        static string RowText(View row)
        {
            return string.Join(" | ", Tree(row).OfType<TextView>().Select(t => OneLine(t.Text)));
        }

        static string ColorName(int argb)
        {
            foreach (PropertyInfo property in typeof(Color).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                if (((Color)property.GetValue(null)).ToArgb() == argb)
                {
                    return property.Name;
                }
            }
            return "#" + argb.ToString("X8", CultureInfo.InvariantCulture);
        }

        static string Quote(string text)
        {
            return "\"" + OneLine(text) + "\"";
        }

        static string OneLine(string text)
        {
            return (text ?? "").Replace("\r", "").Replace("\n", "\\n");
        }

        /// <summary>A command that the phone cannot do; Run prints it and goes on.</summary>
        sealed class RefusedException : Exception
        {
            public RefusedException(string message) : base(message)
            {
            }
        }
    }
}
