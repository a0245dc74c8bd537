using System;
using System.IO;
using Android.StandIn;
using Android.Views;
using AndroidHost;
using Mono.Data.Sqlite;
using Xunit;

// The screens share static connections and one database file: no parallel runs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CCNPSwitch.Tests
{
    /// <summary>
    /// Drives the app as the start does: a fresh database, the launcher, then the start's commands.
    /// </summary>
    public static class App
    {
        public static readonly string DbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ccnpswitch.sqlite");

        /// <summary>A new install: no database file, a new process, the launcher on screen.</summary>
        public static void Fresh()
        {
            File.Delete(DbPath);
            Relaunch();
        }

        /// <summary>A new process on the same database.</summary>
        public static void Relaunch()
        {
            MainActivity.bkques = MainActivity.unans = MainActivity.incor = false;
            Device.Reset();
            Device.Start(typeof(ModeActivity));
        }

        public static void Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                Phone.Command(command);
            }
        }

        public static string Screen => Phone.Screen();

        /// <summary>Starts a session from the launcher: mode is the radio button's id name.</summary>
        public static void Session(string mode, int set = 0)
        {
            Do("type txtCanName Ann", "tap " + mode, "item ctlExListBox " + set, "tap submit");
        }

        public static void End()
        {
            Do("tap cmdEnd", "dialog Yes");
        }

        public static T View<T>(string name) where T : View
        {
            return Device.Top.FindViewById<T>(Device.IdValue(name));
        }

        public static string Text(string name)
        {
            return View<Android.Widget.TextView>(name).Text;
        }

        public static string Dialog => Device.Dialog == null ? null : Device.Dialog.Message;

        public static long Scalar(string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + DbPath))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    return Convert.ToInt64(command.ExecuteScalar());
                }
            }
        }
    }
}
