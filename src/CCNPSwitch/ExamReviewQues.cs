/*
 * Shows a graded session one question at a time, using the QuestIds table: its [Index] column
 * gives each question's serial position and QId gives the question. OnCreate opens the static
 * connection and counts the session's questions. populateReviewScreen then rebuilds the serial
 * line, question ID, question text, answer lines, status and exhibit button for the current
 * serialnumber. Prev and Next move serialnumber by one and repopulate, but never past 1 or
 * totQues. Explain, Exhibit and Notes close the connection before starting their screen, and Close
 * and Back close it before finishing.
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
	/// Walks the graded session's questions in serial order, showing the learner's and the right
	/// answers. Nothing is changed here. The screens it opens (rev/res 1) reopen this screen's
	/// static connection when they close, so it is closed before each of them starts.
	/// </summary>
	[Activity (Label = "Review Questions", Icon = "@drawable/se", Theme = "@android:style/Theme.Light",
	           ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
	public class ExamReviewQues : Activity
	{
		/// <summary>
		/// The same database file in the app's personal folder that the grade, launcher and drag
		/// screens open.
		/// </summary>
		string dbPath = System.IO.Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal), "ccnpswitch.sqlite");
		/// <summary>
		/// Static so the drag screen can reopen it when it closes, and so the static query methods
		/// below can use it. Each OnCreate assigns a new connection, and every query here needs it
		/// open.
		/// </summary>
		public static SqliteConnection connection;
		int examType;
		/// <summary>
		/// The 1-based position in the session. It matches QuestIds [Index], so serial 1 is the row
		/// with [Index] 1.
		/// </summary>
		int serialnumber = 1;
		/// <summary>
		/// Read once in OnCreate. It is the upper bound that cmdNext_Click checks.
		/// </summary>
		int totQues;
		/// <summary>
		/// qid, qType and qImage describe the current question. populateReviewScreen refreshes
		/// them, and the button handlers pass them to the screens they open.
		/// </summary>
		int qid;
		string qType;
		string qImage;
		int pix;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.ExamReviewQues);
			connection = new SqliteConnection ("Data Source=" + dbPath);
			connection.Open ();
			pix = Resources.GetInteger (Resource.Integer.QstnSize);
			// Used only to forward to the drag screen under its glbexamType key.
			examType = Intent.GetIntExtra ("ExamType", -1);
			// Must be read before populateReviewScreen, because the serial line shows "of
			// totQues".
			totQues = GetTotQues ();
			populateReviewScreen ();

			FindViewById<Button> (Resource.Id.Prev).Click += cmdPrev_Click;
			FindViewById<Button> (Resource.Id.Next).Click += cmdNext_Click;
			FindViewById<Button> (Resource.Id.ButExplain).Click += cmdExplain_Click;
			FindViewById<Button> (Resource.Id.butExhibit).Click += cmdExhibit_Click;
			FindViewById<Button> (Resource.Id.Notes).Click += cmdNotes_Click;
			FindViewById<Button> (Resource.Id.Close).Click += cmdClose_Click;
		}

		void populateReviewScreen ()
		{
			qid = GetQidIndex (serialnumber);
			// Trimmed so that the later comparisons with "DT2" and "NA" still match values stored
			// with padding.
			qType = GetQuestonType (qid).Trim ();
			qImage = GetImage (qid).Trim ();

			TextView textSrno = FindViewById<TextView> (Resource.Id.textSrno);
			textSrno.SetTextSize (ComplexUnitType.Sp, pix);
			textSrno.Text = "Serial No: " + serialnumber + " of " + totQues;
			TextView textQid = FindViewById<TextView> (Resource.Id.textQid);
			textQid.SetTextSize (ComplexUnitType.Sp, pix);
			textQid.Text = "Question ID: " + qid;

			LinearLayout layoutQues = FindViewById<LinearLayout> (Resource.Id.layoutQues);
			// populateReviewScreen runs on every move, so the previous question's views are
			// removed before new ones are added. Without this they would pile up.
			layoutQues.RemoveAllViews ();
			TextView txtQues = new TextView (this);
			txtQues.SetTextSize (ComplexUnitType.Sp, pix);
			txtQues.Text = GetQuestions (qid);
			layoutQues.AddView (txtQues);

			LinearLayout layoutAns = FindViewById<LinearLayout> (Resource.Id.layoutAns);
			layoutAns.RemoveAllViews ();
			// One TextView per line from GetAnswerLines, in option order.
			foreach (string line in GetAnswerLines (qid)) {
				TextView txtAns = new TextView (this);
				txtAns.SetTextSize (ComplexUnitType.Sp, pix);
				txtAns.Text = line;
				layoutAns.AddView (txtAns);
			}

			TextView qStatus = FindViewById<TextView> (Resource.Id.QStatus);
			qStatus.SetTextSize (ComplexUnitType.Sp, pix);
			// Any nonzero Incorrect value shows "Incorrect". Only 0 counts as right.
			qStatus.Text = GetIncorrect (qid) == 0 ? "Correct" : "Incorrect";

			// As on the exam screen: a drag-and-drop question opens its drag screen, a question
			// with an image its exhibit; any other has no exhibit.
			Button butExhibit = FindViewById<Button> (Resource.Id.butExhibit);
			if (qType == "DT2") {
				butExhibit.Text = "Drag & Drop";
				butExhibit.Enabled = true;
			} else {
				butExhibit.Text = "Exhibit";
				butExhibit.Enabled = qImage != "NA";
			}
		}

		void cmdPrev_Click (object sender, EventArgs e)
		{
			// At serial 1 the alert is shown and serialnumber is left unchanged.
			if (serialnumber == 1) {
				ShowAlert ("You are at first question");
			} else {
				serialnumber = serialnumber - 1;
				populateReviewScreen ();
			}
		}

		void cmdNext_Click (object sender, EventArgs e)
		{
			if (serialnumber == totQues) {
				ShowAlert ("You are at last question");
			} else {
				serialnumber = serialnumber + 1;
				populateReviewScreen ();
			}
		}

		void ShowAlert (string message)
		{
			AlertDialog.Builder alert = new AlertDialog.Builder (this);
			alert.SetMessage (message);
			alert.SetCancelable (false);
			// The dialog cannot be cancelled, so the empty OK handler is the only way to dismiss
			// it.
			alert.SetPositiveButton ("OK", delegate {
			});
			alert.Create ().Show ();
		}

		void cmdExplain_Click (object sender, EventArgs e)
		{
			connection.Close ();
			var intent = new Intent (this, typeof(FlashCard));
			intent.PutExtra ("rev", 1);
			// The qid1 key is the one DragNDropActivity reads for its question.
			intent.PutExtra ("qid1", qid);
			StartActivity (intent);
		}

		void cmdExhibit_Click (object sender, EventArgs e)
		{
			connection.Close ();
			if (qType == "DT2") {
				var intent = new Intent (this, typeof(DragNDropActivity));
				intent.PutExtra ("rev", 1);
				intent.PutExtra ("qid1", qid);
				intent.PutExtra ("glbexamType", examType);
				StartActivity (intent);
			} else {
				var intent = new Intent (this, typeof(ExhibitActivity));
				intent.PutExtra ("rev", 1);
				intent.PutExtra ("qid1", qid);
				// Passes the trimmed path that populateReviewScreen checked against "NA".
				intent.PutExtra ("QImage", qImage);
				StartActivity (intent);
			}
		}

		void cmdNotes_Click (object sender, EventArgs e)
		{
			connection.Close ();
			var intent = new Intent (this, typeof(Notes));
			// The Notes screen is given its flag under the key res, not rev.
			intent.PutExtra ("res", 1);
			intent.PutExtra ("qid1", qid);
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

		#region Public static Functions for ExamReviewQues

		public static int GetTotQues ()
		{
			int total = 0;
			using (var command = connection.CreateCommand ()) {
				// Counts every row of QuestIds, which is the size of the graded session.
				command.CommandText = "SELECT COUNT(*) FROM QuestIds";
				total = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return total;
		}

		public static int GetQidIndex (int qindex)
		{
			int qid = 0;
			using (var command = connection.CreateCommand ()) {
				// [Index] is bracketed because INDEX is an SQL keyword. If no row has that index,
				// the null scalar converts to 0.
				command.CommandText = "SELECT QId FROM QuestIds WHERE [Index]=@qindex";
				command.Parameters.Add (new SqliteParameter ("@qindex", qindex));
				qid = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return qid;
		}

		public static int GetIncorrect (int qid)
		{
			int incorrect = 0;
			using (var command = connection.CreateCommand ()) {
				// Reads the flag that populateReviewScreen shows as Correct or Incorrect.
				command.CommandText = "SELECT Incorrect FROM QuestIds WHERE QId=@qid";
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				incorrect = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return incorrect;
		}

		public static string GetQuestonType (int qid)
		{
			string qType = "";
			using (var command = connection.CreateCommand ()) {
				command.CommandText = "SELECT QType FROM Questions WHERE QId=@qid";
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				qType = Convert.ToString (command.ExecuteScalar ());
			}
			return qType;
		}

		public static string GetImage (int qid)
		{
			string image = "";
			using (var command = connection.CreateCommand ()) {
				command.CommandText = "SELECT ExhibitPath FROM Questions WHERE QId=@qid";
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				image = Convert.ToString (command.ExecuteScalar ());
			}
			return image;
		}

		public static string GetQuestions (int qid)
		{
			string qName = "";
			using (var command = connection.CreateCommand ()) {
				command.CommandText = "SELECT QName FROM Questions WHERE QId=@qid";
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				qName = Convert.ToString (command.ExecuteScalar ());
			}
			return qName;
		}

		/// <summary>
		/// One line per option in [Index] order, for example "2. 802.1Q (your answer) (right answer)".
		/// </summary>
		public static List<string> GetAnswerLines (int qid)
		{
			List<string> lines = new List<string> ();
			using (var command = connection.CreateCommand ()) {
				// The Picked subquery counts AnsSelected rows whose Answer equals this option's
				// [Index]. A nonzero count means the learner chose the option, so one line can
				// carry both tags.
				command.CommandText = "SELECT a.[Index] AS Idx, a.Answer, a.CorrectAns, " +
					"(SELECT COUNT(*) FROM AnsSelected s WHERE s.QId=a.QId AND s.Answer=a.[Index]) AS Picked " +
					"FROM Answers a WHERE a.QId=@qid ORDER BY a.[Index]";
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				SqliteDataReader reader = command.ExecuteReader ();
				while (reader.Read ()) {
					string line = reader ["Idx"] + ". " + reader ["Answer"];
					if (Convert.ToInt32 (reader ["Picked"]) != 0) {
						line += " (your answer)";
					}
					// A CorrectAns of 1 marks a right option, and an option with any other value
					// gets no tag.
					if (Convert.ToInt32 (reader ["CorrectAns"]) == 1) {
						line += " (right answer)";
					}
					lines.Add (line);
				}
			}
			return lines;
		}

		#endregion
	}
}
