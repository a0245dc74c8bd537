/*
 * Shows, saves and deletes the user's note for one question, stored in the User_Notes table of a
 * local SQLite file. OnCreate opens the static connection, reads the question id and mode from the
 * intent, and loads any existing note. The static query helpers all run on that connection, so
 * they only work while this activity has it open. The notesflag field records whether a row
 * exists, which decides whether Save inserts or updates. Leaving through Back or Close closes this
 * connection and reopens a connection owned by another screen, chosen by the res extra.
 */
using System;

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
	[Activity (Label = "Notes",Icon="@drawable/se",Theme="@android:style/Theme.Light",
	           ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]			
	public class Notes : Activity
	{
		/// <summary>
		/// The database file sits in the app's personal folder; the connection string is built from
		/// this path in OnCreate.
		/// </summary>
		string dbPath = System.IO.Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal), "ccnpswitch.sqlite");
		/// <summary>
		/// Static so the static helpers below can use it; it is opened in OnCreate and closed when
		/// the screen is left, and no helper opens it itself.
		/// </summary>
		public static SqliteConnection connection;
		/// <summary>
		/// notesflag is 1 once a User_Notes row is known to exist for globalqid and 0 otherwise;
		/// Save uses it to choose INSERT or UPDATE, and Delete uses it to refuse when there is
		/// nothing to remove.
		/// </summary>
		int globalqid,notesflag;
		/// <summary>
		/// res comes from the intent; 1 makes the screen read-only and also picks
		/// ExamReviewQues.connection, rather than MainActivity.connection, to reopen on exit.
		/// </summary>
		int res=0;
		TextView txtNotes;
		int pix=0;
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.notes);
			connection = new SqliteConnection ("Data Source=" + dbPath);
			connection.Open ();
			// Missing extras default to -1, so a call without qid1 shows "Question ID: -1", and a
			// missing res is treated like any value other than 1.
			int qid = Intent.GetIntExtra ("qid1", -1);
			res = Intent.GetIntExtra ("res", -1);
			pix = Resources.GetInteger (Resource.Integer.txtsize);
			globalqid = qid;
			TextView txtqid = FindViewById<TextView>(Resource.Id.txtQid);
			txtqid.SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
			txtqid.Text = "Question ID: "+qid;
			txtNotes = FindViewById<TextView>(Resource.Id.txtNotes);
			txtNotes.SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
			Button btnSave = FindViewById<Button> (Resource.Id.butSave);
			btnSave.Click += cmdSave_Click;
			Button btnClose = FindViewById<Button> (Resource.Id.butCancel);
			btnClose.Click += cmdClose_Click;
			Button btnDelete = FindViewById<Button> (Resource.Id.butDel);
			btnDelete.Click += cmdDelete_Click;
			// Any positive count counts as an existing note, and the text of the row that is read
			// first is shown.
			if (CheckForNotes (qid) != 0) {
				notesflag = 1;
				string x = GetNotes (qid);
				txtNotes.Text = x;
			}
			// In review mode the text and the Save and Delete buttons are disabled, so the note
			// can be viewed but not changed.
			if (res == 1) {
				btnSave.Enabled=false;
				btnDelete.Enabled=false;
				txtNotes.Enabled=false;
			}
		}
		void cmdDelete_Click(object sender, EventArgs e)
		{
			if(notesflag==0)
			{
				AlertDialog.Builder alert1 = new AlertDialog.Builder (this);
				alert1.SetMessage ("No notes present for this question");
				alert1.SetCancelable (false);
				alert1.SetPositiveButton ("OK", delegate {
				});
				Dialog dialog = alert1.Create ();
				dialog.Show ();
				return;
			}
			// Clearing the field and resetting notesflag make the next Save insert a new row
			// instead of updating a deleted one.
			txtNotes.Text = "";
			DeleteNotes (globalqid);
			notesflag = 0;
			AlertDialog.Builder alert = new AlertDialog.Builder (this);
			alert.SetMessage ("Notes deleted for this question");
			alert.SetCancelable (false);
			alert.SetPositiveButton ("OK", delegate {
			});
			Dialog dialog1 = alert.Create ();
			dialog1.Show ();

		}
		void cmdSave_Click(object sender, EventArgs e)
		{
			TextView notes = FindViewById<TextView> (Resource.Id.txtNotes);
			string nts = notes.Text;
			// Only an exactly empty string is rejected; text made only of spaces is still saved.
			if (nts == "") {
				AlertDialog.Builder alert1 = new AlertDialog.Builder (this);
				alert1.SetMessage ("Please enter some notes to save");
				alert1.SetCancelable (false);
				alert1.SetPositiveButton ("OK", delegate {
				});
				Dialog dialog = alert1.Create ();
				dialog.Show ();
				return;
			}
			// UPDATE changes no row when none exists, so the first save must INSERT; setting
			// notesflag afterwards makes later saves update that row.
			if (notesflag == 0) {
				InsertNotes (nts, globalqid);
				notesflag = 1;
				AlertDialog.Builder alert = new AlertDialog.Builder (this);
				alert.SetMessage ("Notes saved");
				alert.SetCancelable (false);
				alert.SetPositiveButton ("OK", delegate {
				});
				Dialog dialog2 = alert.Create ();
				dialog2.Show ();
			} 
			else {
				SaveNotes (nts, globalqid);
				AlertDialog.Builder alert = new AlertDialog.Builder (this);
				alert.SetMessage ("Notes saved");
				alert.SetCancelable (false);
				alert.SetPositiveButton ("OK", delegate {
				});
				Dialog dialog2 = alert.Create ();
				dialog2.Show ();
			}
			
			
		}
		public override void OnBackPressed()
		{
			// This connection is closed before the other screen's connection is reopened, and
			// blnNotes is reset on MainActivity before finishing; the Close button repeats the
			// same steps.
			connection.Close ();
			if (res == 1) {//Review
				ExamReviewQues.connection.Open ();
			} else {
				MainActivity.connection.Open ();
			}
			MainActivity.blnNotes = 0;
			Finish ();
		}
		void cmdClose_Click(object sender, EventArgs e)
		{
			connection.Close ();
			if (res == 1) {//Review
				ExamReviewQues.connection.Open ();
			} else {
				MainActivity.connection.Open ();
			}
			MainActivity.blnNotes = 0;
			Finish ();
		}
		/// <summary>
		/// Returns the number of rows for qid, so 0 means no note; it needs the connection to be
		/// open.
		/// </summary>
		public static int CheckForNotes(int qid)
		{
			int notescount = 0;
			using (var selectCommand = connection.CreateCommand ()) {
				selectCommand.CommandText = "SELECT COUNT(*) FROM User_Notes WHERE QId=@qid";
				selectCommand.Parameters.Add (new SqliteParameter ("@qid", qid));
				notescount = Convert.ToInt32 (selectCommand.ExecuteScalar ());
			}
			return notescount;
		}
		public static string GetNotes(int qid)
		{
			string notes="";
			using (var selectCommand = connection.CreateCommand ()) {
				selectCommand.CommandText = "SELECT notesfor_ques FROM User_Notes WHERE QId=@qid";
				selectCommand.Parameters.Add (new SqliteParameter ("@qid", qid));
				using (SqliteDataReader r = selectCommand.ExecuteReader ()) {
					r.Read();
					notes = r ["notesfor_ques"].ToString();
				}
			}
			return notes;
		}
		/// <summary>
		/// Rewrites the note in every row that has this QId.
		/// </summary>
		public static void SaveNotes(string notes,int qid)
		{
			using (var insertCommand = connection.CreateCommand ()) {
				insertCommand.CommandText = "UPDATE User_Notes SET notesfor_ques=@notes WHERE QId=@qid";
				insertCommand.Parameters.Add (new SqliteParameter ("@qid", qid));
				insertCommand.Parameters.Add (new SqliteParameter ("@notes", notes));
				insertCommand.ExecuteNonQuery ();
			}
		}
		public static void InsertNotes(string notes,int qid)
		{
			using (var insertCommand = connection.CreateCommand ()) {
				insertCommand.CommandText = "INSERT INTO User_Notes (notesfor_ques,QId) VALUES(@notes,@qid)";
				insertCommand.Parameters.Add (new SqliteParameter ("@qid", qid));
				insertCommand.Parameters.Add (new SqliteParameter ("@notes", notes));
				insertCommand.ExecuteNonQuery ();
			}
		}
		/// <summary>
		/// Removes every row for this QId, not just one.
		/// </summary>
		public static void DeleteNotes(int qid)
		{
			using (var insertCommand = connection.CreateCommand ()) {
				insertCommand.CommandText = "DELETE FROM User_Notes WHERE QId=@qid";
				insertCommand.Parameters.Add (new SqliteParameter ("@qid", qid));
				insertCommand.ExecuteNonQuery ();
			}
		}

	}
}
