/*
 * Shows the stored explanation text for one question. The title reads Explanation when the screen
 * is opened from exam review and Flash Card otherwise. OnCreate opens a new SQLite connection to
 * the app's database file in the personal folder. It then fetches the text through the static
 * GetQuesExpln, which uses that static connection. Leaving with Back or the close button closes
 * this connection and reopens the caller's connection before finishing.
 */
using System;
using System.IO;
using Android.OS;
using Android.App;
using Android.Widget;
using Android.Content;
using Android.Webkit;
using Mono.Data.Sqlite;

namespace CCNPSwitch
{
    [Activity(Label = "Flash Card", Theme = "@android:style/Theme.Light", Icon = "@drawable/se", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class FlashCard : Activity
    {
        /// <summary>
        /// Static so GetQuesExpln can reach it; OnCreate must open it before that method runs.
        /// </summary>
        public static SqliteConnection connection;
        string dbPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "ccnpswitch.sqlite");
        public int rev;
        int pix;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.FlashCards);
            connection = new SqliteConnection("Data Source=" + dbPath);
            connection.Open();

            pix = Resources.GetInteger(Resource.Integer.QstnSize);
            // rev 1 picks ExamReviewQues as the caller. The -1 default and any other value pick
            // MainActivity, both for the window title and for the connection reopened on close.
            rev = Intent.GetIntExtra("rev", -1);
            Int32 qid = Intent.GetIntExtra("qid1", -1);

            TextView qExp = FindViewById<TextView>(Resource.Id.qExp);
            qExp.SetTextSize(Android.Util.ComplexUnitType.Sp, pix);
            qExp.Text = GetQuesExpln(qid);

            Button btnClsFCard = FindViewById<Button>(Resource.Id.clsFlshCard);
            btnClsFCard.Click += new EventHandler(cmdClose_Click);
        }

        public override void OnBackPressed()
        {
            // This screen's own connection is closed first, then the connection of the screen
            // being returned to is opened again.
            connection.Close();
            if (rev == 1)
            {
                ExamReviewQues.connection.Open();
            }
            else
            {

                MainActivity.connection.Open();
            }
            Finish();
            Dispose();
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            connection.Close();
            if (rev == 1)
            {
                ExamReviewQues.connection.Open();
            }
            else
            {
                MainActivity.connection.Open();
            }

            Finish();
            Dispose();
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            if (rev == 1)
            {
                Window.SetTitle("Explanation");
            }
            else
            {
                Window.SetTitle("Flash Card");
            }

        }

        public static string GetQuesExpln(Int32 qid)
        {
            string result = "";

            using (var command1 = connection.CreateCommand())
            {
                // The id is bound as a parameter. Only the first row returned is read, and its
                // Expln value is converted to a string.
                command1.CommandText = "SELECT Expln FROM Questions WHERE QId=@qid";
                command1.Parameters.Add(new SqliteParameter("@qid", qid));
                using (var reader = command1.ExecuteReader())
                {
                    reader.Read();
                    result = reader["Expln"].ToString();
                }

            }

            return result;
        }
    }
}
