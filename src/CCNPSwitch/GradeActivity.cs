/*
 * Scores the session held in QuestIds through this screen's own static connection. It counts every
 * question and those whose Incorrect is 0, rounds the percentage, and compares it with the pass
 * percentage in Adminconfig. The labels are filled through SetLabel, and the category rows go from
 * GetCategoryScores into a GradeAdapter. When res is 0 the result is also written to Results. The
 * Review button closes the connection and starts ExamReviewQues with the same ExamType.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Widget;
using Mono.Data.Sqlite;

namespace CCNPSwitch
{
	/// <summary>
	/// Grades the session held in QuestIds: totals, percentage, pass or fail and per-category
	/// scores. A "res" of 0 means the exam screen has just ended, and the result is stored.
	/// </summary>
	[Activity (Label = "Grade", Icon = "@drawable/se", Theme = "@android:style/Theme.Light",
	           ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
	public class GradeActivity : Activity
	{
		string dbPath = System.IO.Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal), "ccnpswitch.sqlite");
		public static SqliteConnection connection;
		int examType;
		int pix;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Grade);
			connection = new SqliteConnection ("Data Source=" + dbPath);
			connection.Open ();
			// The txtsize value, which GradeAdapter also reads for the category rows.
			pix = Resources.GetInteger (Resource.Integer.txtsize);
			// With a missing Canid of -1, no candidate row matches and the null scalar becomes an
			// empty name.
			int cid = Intent.GetIntExtra ("Canid", -1);
			examType = Intent.GetIntExtra ("ExamType", -1);
			int res = Intent.GetIntExtra ("res", -1);

			int total = GetTotQues ();
			int right = GetTotRight ();
			// Rounds half away from zero. For example, 43 right of 65 gives 66.15, which becomes
			// 66. One right of 8 gives 12.5, which becomes 13, not the 12 that default banker's
			// rounding would give.
			int percentage = (int)Math.Round (right * 100.0 / total, MidpointRounding.AwayFromZero);
			int passPercent = GetPassPercent ();
			// The comparison is >=, so a percentage equal to the pass mark passes: 65 against 65
			// is Pass.
			string result = percentage >= passPercent ? "Pass" : "Fail";
			string cName = GetCandidateName (cid);
			DateTime now = DateTime.Now;
			// Month/day/year, as the exam screen writes its date.
			string eDate = now.Month + "/" + now.Day + "/" + now.Year;
			// 24-hour time, for example 14:05.
			string eTime = now.ToString ("HH:mm");

			SetLabel (Resource.Id.ExName, GetExamName ());
			SetLabel (Resource.Id.ExCode, "Mode: " + GetModeText (examType));
			SetLabel (Resource.Id.CanName, "Candidate: " + cName);
			SetLabel (Resource.Id.Date, "Date: " + eDate);
			SetLabel (Resource.Id.Time, "Time: " + eTime);
			SetLabel (Resource.Id.MaxScr, "Questions: " + total);
			SetLabel (Resource.Id.ScrObt, "Right: " + right);
			SetLabel (Resource.Id.Percentage, "Percentage: " + percentage);
			SetLabel (Resource.Id.PassScr, "Pass percentage: " + passPercent);
			SetLabel (Resource.Id.Result, "Result: " + result);

			ListView listView1 = FindViewById<ListView> (Resource.Id.listView1);
			listView1.Adapter = new GradeAdapter (this, GetCategoryScores ());

			// Any other res, including a missing -1, only shows the grade, so showing it again
			// adds no Results row.
			if (res == 0) {
				InsertResult (cName, eDate, eTime, percentage.ToString (), result);
			}

			FindViewById<Button> (Resource.Id.ReviewQues).Click += cmdReviewQues_Click;
			FindViewById<Button> (Resource.Id.Close).Click += cmdClose_Click;
		}

		void SetLabel (int id, string text)
		{
			TextView txt = FindViewById<TextView> (id);
			txt.SetTextSize (ComplexUnitType.Sp, pix);
			txt.Text = text;
		}

		/// <summary>
		/// The codes are the examType values ModeActivity sends: 0 study, 1 timed, 2 final, 500
		/// bookmarked study. Any other code gives an empty string.
		/// </summary>
		public static string GetModeText (int examType)
		{
			switch (examType) {
			case 0:
				return "Study";
			case 1:
				return "Timed exam";
			case 2:
				return "Final exam";
			case 500:
				return "Study of bookmarked questions";
			}
			return "";
		}

		/// <summary>
		/// The review screen opens its own connection; this screen does not query again, so its
		/// connection is not reopened on return.
		/// </summary>
		void cmdReviewQues_Click (object sender, EventArgs e)
		{
			connection.Close ();
			var intent = new Intent (this, typeof(ExamReviewQues));
			intent.PutExtra ("ExamType", examType);
			StartActivity (intent);
		}

		void cmdClose_Click (object sender, EventArgs e)
		{
			connection.Close ();
			Finish ();
		}

		public override void OnBackPressed ()
		{
			connection.Close ();
			Finish ();
		}

		#region Public static Functions for GradeActivity

		public static int GetTotQues ()
		{
			int total = 0;
			using (var command = connection.CreateCommand ()) {
				command.CommandText = "SELECT COUNT(*) FROM QuestIds";
				total = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return total;
		}

		public static int GetTotRight ()
		{
			int total = 0;
			int zero = 0;
			using (var command = connection.CreateCommand ()) {
				// A question counts as right only when its Incorrect flag is exactly 0.
				command.CommandText = "SELECT COUNT(*) FROM QuestIds WHERE Incorrect=@zero";
				command.Parameters.Add (new SqliteParameter ("@zero", zero));
				total = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return total;
		}

		public static int GetPassPercent ()
		{
			int pass = 0;
			int one = 1;
			using (var command = connection.CreateCommand ()) {
				// Reads the Adminconfig row with [Index] 1, the only row these queries read.
				command.CommandText = "SELECT PassPercent FROM Adminconfig WHERE [Index]=@i";
				command.Parameters.Add (new SqliteParameter ("@i", one));
				pass = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return pass;
		}

		public static string GetExamName ()
		{
			string name = "";
			int one = 1;
			using (var command = connection.CreateCommand ()) {
				command.CommandText = "SELECT ExamName FROM Adminconfig WHERE [Index]=@i";
				command.Parameters.Add (new SqliteParameter ("@i", one));
				name = Convert.ToString (command.ExecuteScalar ());
			}
			return name;
		}

		public static string GetCandidateName (int cid)
		{
			string name = "";
			using (var command = connection.CreateCommand ()) {
				// ExecuteScalar returns null when no row matches, and Convert.ToString turns that
				// into an empty string.
				command.CommandText = "SELECT CName FROM Candidates WHERE cid=@cid";
				command.Parameters.Add (new SqliteParameter ("@cid", cid));
				name = Convert.ToString (command.ExecuteScalar ());
			}
			return name;
		}

		/// <summary>
		/// One row per category of the session, in CatId order, scored "right/total".
		/// </summary>
		public static List<GradeList.clsGrade> GetCategoryScores ()
		{
			List<GradeList.clsGrade> grades = new List<GradeList.clsGrade> ();
			int zero = 0;
			using (var command = connection.CreateCommand ()) {
				// Groups the session by CatId and joins Categories on CatInd. Rights adds 1 for
				// each question with Incorrect 0, so 3 right of 5 gives "3/5". Because the join is
				// inner, a CatId with no Categories row produces no row.
				command.CommandText = "SELECT c.CatName, COUNT(*) AS Total, SUM(CASE WHEN q.Incorrect=@zero THEN 1 ELSE 0 END) AS Rights " +
					"FROM QuestIds q JOIN Categories c ON c.CatInd=q.CatId GROUP BY q.CatId ORDER BY q.CatId";
				command.Parameters.Add (new SqliteParameter ("@zero", zero));
				SqliteDataReader reader = command.ExecuteReader ();
				int serial = 0;
				while (reader.Read ()) {
					// Serial numbers are assigned 1, 2, 3… in CatId order, not taken from the
					// table.
					serial++;
					grades.Add (new GradeList.clsGrade {
						SerialNum = serial.ToString (),
						CategoryName = reader ["CatName"].ToString (),
						CategoryScore = reader ["Rights"] + "/" + reader ["Total"]
					});
				}
			}
			return grades;
		}

		public static void InsertResult (string cName, string eDate, string eTime, string percentage, string result)
		{
			using (var command = connection.CreateCommand ()) {
				// The percentage is stored as text, in the form formatted by OnCreate.
				command.CommandText = "INSERT INTO Results (CName,EDate,ETime,Percentage,Result) VALUES (@cname,@edate,@etime,@perc,@result)";
				command.Parameters.Add (new SqliteParameter ("@cname", cName));
				command.Parameters.Add (new SqliteParameter ("@edate", eDate));
				command.Parameters.Add (new SqliteParameter ("@etime", eTime));
				command.Parameters.Add (new SqliteParameter ("@perc", percentage));
				command.Parameters.Add (new SqliteParameter ("@result", result));
				command.ExecuteNonQuery ();
			}
		}

		#endregion
	}
}
