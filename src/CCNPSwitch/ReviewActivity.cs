/*
 * Shows the session's questions, joined from QuestIds and Questions, and sends the user's choice
 * back through an Intent. A tapped row returns its serial number as pos. A filter button first
 * counts the matching questions and then returns pos -1 with selected set to 1, 2 or 3. The static
 * connection opened in OnCreate serves the static query methods, and ReturnResult and
 * OnBackPressed close it before finishing.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

using System.IO;
using Mono.Data.Sqlite;

namespace CCNPSwitch
{
	/// <summary>
	/// Lists the session's questions (QuestIds) in serial order. A row or a filter button returns
	/// Result.Ok to MainActivity, which opens a new connection; back returns no result and
	/// MainActivity goes on with its own connection, reopened here.
	/// </summary>
	[Activity (Label = "Review",Icon="@drawable/se",Theme="@android:style/Theme.Light",
	           ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
	public class ReviewActivity : Activity
	{
		string dbPath = System.IO.Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal), "ccnpswitch.sqlite");
		public static SqliteConnection connection;
		List<ReviewScreen.ReviewList> items;
		/// <summary>
		/// Read from the qid extra (-1 when absent) and written back to MainActivity.tempqid only
		/// on back.
		/// </summary>
		int qid;
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Review);
			connection = new SqliteConnection ("Data Source=" + dbPath);
			connection.Open ();
			qid = Intent.GetIntExtra ("qid", -1);
			// -1 when the extra is absent, which leaves the incorrect filter disabled.
			int examType = Intent.GetIntExtra ("glbexamType", -1);
			items = GetReviewList ();
			ListView listQues = FindViewById<ListView> (Resource.Id.listQues);
			listQues.Adapter = new ReviewAdapter (this, items);
			listQues.ItemClick += listQues_ItemClick;
			FindViewById<Button> (Resource.Id.cmdBookmarked).Click += cmdBookmarked_Click;
			FindViewById<Button> (Resource.Id.cmdUnanswered).Click += cmdUnanswered_Click;
			Button cmdIncorrect = FindViewById<Button> (Resource.Id.cmdIncorrect);
			cmdIncorrect.Click += cmdIncorrect_Click;
			// Answers are graded as they go only in the study modes.
			cmdIncorrect.Enabled = (examType == 0 || examType == 500);
		}
		void listQues_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			var data = new Intent ();
			// pos is the row's Index column parsed from its text, not the list position; a row
			// whose Index is 7 returns 7. A non-numeric Index would make int.Parse throw.
			data.PutExtra ("pos", int.Parse (items [e.Position].SerNo));
			ReturnResult (data);
		}
		void cmdBookmarked_Click (object sender, EventArgs e)
		{
			ReturnFilter (1, CountQuestIds ("Bookmarked", 1), "There are no bookmarked questions");
		}
		void cmdUnanswered_Click (object sender, EventArgs e)
		{
			// Unanswered means Attempted is 0, so a flag of any other value is not counted.
			ReturnFilter (2, CountQuestIds ("Attempted", 0), "There are no unanswered questions");
		}
		void cmdIncorrect_Click (object sender, EventArgs e)
		{
			ReturnFilter (3, CountQuestIds ("Incorrect", 1), "There are no incorrect questions");
		}
		/// <summary>
		/// A filter that no question matches is refused and the screen stays.
		/// </summary>
		void ReturnFilter (int selected, int count, string message)
		{
			// The OK handler is empty, so the dialog only closes; the connection stays open and
			// the list stays usable.
			if (count == 0) {
				AlertDialog.Builder alert = new AlertDialog.Builder (this);
				alert.SetMessage (message);
				alert.SetCancelable (false);
				alert.SetPositiveButton ("OK", delegate {
				});
				Dialog dialog = alert.Create ();
				dialog.Show ();
				return;
			}
			var data = new Intent ();
			// -1 tells the caller that this result carries a filter in selected rather than a row.
			data.PutExtra ("pos", -1);
			data.PutExtra ("selected", selected);
			ReturnResult (data);
		}
		void ReturnResult (Intent data)
		{
			// Closed before SetResult and Finish, so nothing may query the static connection after
			// this call.
			connection.Close ();
			SetResult (Result.Ok, data);
			Finish ();
		}
		public override void OnBackPressed ()
		{
			// Only the back path hands qid back; the row and filter paths leave tempqid unchanged.
			MainActivity.tempqid = qid;
			connection.Close ();
			// Requires MainActivity.connection to have been created already, since it is reopened
			// here rather than built.
			MainActivity.connection.Open ();
			Finish ();
		}
		public static List<ReviewScreen.ReviewList> GetReviewList ()
		{
			List<ReviewScreen.ReviewList> list = new List<ReviewScreen.ReviewList> ();
			using (var command = connection.CreateCommand ()) {
				// The inner join drops any QuestIds row without a matching Questions row, and
				// ordering by Index makes list positions follow serial order.
				command.CommandText = "SELECT q.[Index], q.QId, s.QName, q.Attempted, q.Bookmarked FROM QuestIds q JOIN Questions s ON s.QId=q.QId ORDER BY q.[Index]";
				SqliteDataReader reader = command.ExecuteReader ();
				while (reader.Read ()) {
					list.Add (new ReviewScreen.ReviewList {
						SerNo = reader ["Index"].ToString (),
						QuestionID = reader ["QId"].ToString (),
						Question = reader ["QName"].ToString (),
						Attempted = Convert.ToInt32 (reader ["Attempted"]) == 1 ? "Yes" : "No",
						bkmarked = Convert.ToInt32 (reader ["Bookmarked"]) == 1 ? "Yes" : "No"
					});
				}
			}
			return list;
		}
		/// <summary>
		/// Counts the session's questions whose flag column (one of this class's own names) has the value.
		/// </summary>
		public static int CountQuestIds (string column, int value)
		{
			int total = 0;
			using (var command = connection.CreateCommand ()) {
				// column becomes part of the SQL text, so it must be a real QuestIds column name
				// such as the three this class passes; only value is bound as a parameter.
				command.CommandText = "SELECT COUNT(*) FROM QuestIds WHERE " + column + "=@val";
				command.Parameters.Add (new SqliteParameter ("@val", value));
				// COUNT(*) always yields one row, so an empty table gives 0, and Convert narrows
				// the returned integer to int.
				total = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return total;
		}
	}
}
