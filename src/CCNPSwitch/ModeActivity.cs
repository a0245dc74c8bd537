/*
 * Checks for the database file before opening it and, when the file is new, runs the bundled
 * ccnpswitch.sql script. It then reads the questions-per-exam and exam minutes from Adminconfig
 * and lists the whole sets those questions make. Submit checks the name and the bookmark count,
 * finds or adds the candidate, and starts MainActivity. It passes cid and an Exam code, plus the
 * first question and the count for study and timed modes, and the time in milliseconds for timed
 * mode. The connection is opened only around these queries.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Mono.Data.Sqlite;

namespace CCNPSwitch
{
	/// <summary>
	/// The launcher: creates the database on the first start, asks for the candidate's name, lists
	/// the exam sets and starts the exam screen in the chosen mode. It stays below the exam screen
	/// and opens its connection only around its own queries.
	/// </summary>
	[Activity (Label = "CCNPSwitch", MainLauncher = true, Icon = "@drawable/se", Theme = "@android:style/Theme.Light",
	           ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
	public class ModeActivity : Activity
	{
		string dbPath = System.IO.Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal), "ccnpswitch.sqlite");
		public static SqliteConnection connection;
		int quesPerExam;
		int examMinutes;
		/// <summary>
		/// The 0-based position of the tapped set. It stays 0, the first set, if nothing is tapped.
		/// </summary>
		int chosenSet = 0;
		EditText txtCanName;
		RadioGroup grpExamMode;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Mode);
			// Checked before Open, because opening an SQLite file that is missing creates it, and
			// a check afterwards would always find it.
			bool dbExists = File.Exists (dbPath);
			connection = new SqliteConnection ("Data Source=" + dbPath);
			connection.Open ();
			if (!dbExists) {
				using (var reader = new StreamReader (Assets.Open ("ccnpswitch.sql"))) {
					CreateDatabase (reader.ReadToEnd ());
				}
			}
			quesPerExam = GetQuesPerExam ();
			examMinutes = GetExamMinutes ();
			// Integer division drops a partial set. For example, 130 questions at 60 per exam give
			// 2 sets, and the last 10 questions are not listed.
			int sets = GetTotQues () / quesPerExam;
			connection.Close ();

			// Set n (from 1) holds the questions (n-1)*quesPerExam+1 .. n*quesPerExam.
			List<string> setNames = new List<string> ();
			for (int n = 1; n <= sets; n++) {
				// With quesPerExam 60, n = 2 reads "Exam 2 (questions 61-120)".
				setNames.Add ("Exam " + n + " (questions " + ((n - 1) * quesPerExam + 1) + "-" + (n * quesPerExam) + ")");
			}
			ListView ctlExListBox = FindViewById<ListView> (Resource.Id.ctlExListBox);
			ctlExListBox.Adapter = new CustomAdapter (this, Resource.Layout.ListControl_ChildItem, setNames, sets);
			ctlExListBox.ItemClick += delegate(object sender, AdapterView.ItemClickEventArgs e) {
				chosenSet = e.Position;
			};

			txtCanName = FindViewById<EditText> (Resource.Id.txtCanName);
			grpExamMode = FindViewById<RadioGroup> (Resource.Id.grpExamMode);
			FindViewById<RadioButton> (Resource.Id.radioLearn).Checked = true;
			FindViewById<Button> (Resource.Id.submit).Click += submit_Click;
			FindViewById<Button> (Resource.Id.cmdResults).Click += cmdResults_Click;
		}

		void submit_Click (object sender, EventArgs e)
		{
			// Trimmed, so a name of spaces only is rejected and stored names carry no outer
			// spaces.
			string name = txtCanName.Text.Trim ();
			if (name == "") {
				ShowAlert ("Please enter your name");
				return;
			}
			// Study is checked at start, so this is normally one of the four mode buttons.
			int mode = grpExamMode.CheckedRadioButtonId;
			connection.Open ();
			// The exam screen fails on an empty session, so a bookmarked study needs bookmarks.
			if (mode == Resource.Id.radioBookmark && GetTotQuesBookmarked () == 0) {
				connection.Close ();
				ShowAlert ("There are no bookmarked questions");
				return;
			}
			// The name must match exactly. If there is no match, the name is inserted and looked
			// up again to get its new cid.
			int cid = GetCandidateId (name);
			if (cid == 0) {
				InsertCandidate (name);
				cid = GetCandidateId (name);
			}
			connection.Close ();

			int examType = 0;
			var intent = new Intent (this, typeof(MainActivity));
			intent.PutExtra ("cid", cid);
			if (mode == Resource.Id.radioLearn || mode == Resource.Id.radioExam) {
				// The first question number of the chosen set. For example, chosenSet 1 with
				// quesPerExam 60 gives 61.
				intent.PutExtra ("ques", chosenSet * quesPerExam + 1);
				intent.PutExtra ("totques", quesPerExam);
				if (mode == Resource.Id.radioExam) {
					examType = 1;
					// Minutes to milliseconds: 90 minutes gives 5,400,000.
					intent.PutExtra ("extime", examMinutes * 60000);
				}
			} else if (mode == Resource.Id.radioFinal) {
				// Final and bookmarked study pass no ques, totques or extime.
				examType = 2;
			} else {
				examType = 500;
			}
			intent.PutExtra ("Exam", examType);
			StartActivity (intent);
		}

		void cmdResults_Click (object sender, EventArgs e)
		{
			StartActivity (new Intent (this, typeof(ResultsActivity)));
		}

		void ShowAlert (string message)
		{
			AlertDialog.Builder alert = new AlertDialog.Builder (this);
			alert.SetMessage (message);
			alert.SetCancelable (false);
			alert.SetPositiveButton ("OK", delegate {
			});
			alert.Create ().Show ();
		}

		#region Public static Functions for ModeActivity

		/// <summary>
		/// Runs the whole script (schema and question bank) in one command; Mono.Data.Sqlite
		/// executes each of its statements in turn.
		/// </summary>
		public static void CreateDatabase (string script)
		{
			using (var command = connection.CreateCommand ()) {
				command.CommandText = script;
				command.ExecuteNonQuery ();
			}
		}

		public static int GetQuesPerExam ()
		{
			int index = 1;
			using (var command = connection.CreateCommand ()) {
				command.CommandText = "SELECT QuesPerExam FROM Adminconfig WHERE [Index]=@index";
				command.Parameters.Add (new SqliteParameter ("@index", index));
				// Reads the Adminconfig row with [Index] 1, as GetExamMinutes does.
				return Convert.ToInt32 (command.ExecuteScalar ());
			}
		}

		public static int GetExamMinutes ()
		{
			int index = 1;
			using (var command = connection.CreateCommand ()) {
				command.CommandText = "SELECT ExamMinutes FROM Adminconfig WHERE [Index]=@index";
				command.Parameters.Add (new SqliteParameter ("@index", index));
				return Convert.ToInt32 (command.ExecuteScalar ());
			}
		}

		public static int GetTotQues ()
		{
			using (var command = connection.CreateCommand ()) {
				// Counts the whole question bank, not a session, and the set list is built from
				// this count.
				command.CommandText = "SELECT COUNT(*) FROM Questions";
				return Convert.ToInt32 (command.ExecuteScalar ());
			}
		}

		public static int GetTotQuesBookmarked ()
		{
			int bkmark = 1;
			using (var command = connection.CreateCommand ()) {
				// A bkmark of 1 marks a bookmarked question.
				command.CommandText = "SELECT COUNT(*) FROM Questions WHERE bkmark=@bkmark";
				command.Parameters.Add (new SqliteParameter ("@bkmark", bkmark));
				return Convert.ToInt32 (command.ExecuteScalar ());
			}
		}

		/// <summary>
		/// Returns 0 when no candidate has that name.
		/// </summary>
		public static int GetCandidateId (string name)
		{
			using (var command = connection.CreateCommand ()) {
				command.CommandText = "SELECT cid FROM Candidates WHERE CName=@name";
				command.Parameters.Add (new SqliteParameter ("@name", name));
				return Convert.ToInt32 (command.ExecuteScalar ());
			}
		}

		public static void InsertCandidate (string name)
		{
			using (var command = connection.CreateCommand ()) {
				// Only the name is written. The caller reads the new cid back with GetCandidateId.
				command.CommandText = "INSERT INTO Candidates (CName) VALUES (@name)";
				command.Parameters.Add (new SqliteParameter ("@name", name));
				command.ExecuteNonQuery ();
			}
		}

		#endregion
	}
}
