using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Util;
using Android.Widget;
using Mono.Data.Sqlite;

namespace CCNPSwitch
{
	/// <summary>
	/// Matches each item of a DT2 question to an answer with one spinner per item. A rev of 1
	/// means the caller is ExamReviewQues: the choices and right answers are shown read-only.
	/// </summary>
	[Activity (Label = "Drag & Drop", Icon = "@drawable/se", Theme = "@android:style/Theme.Light",
	           ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
	public class DragNDropActivity : Activity
	{
		string dbPath = Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal), "ccnpswitch.sqlite");
		public static SqliteConnection connection;
		int rev;
		int qid;
		int pix;
		// AnsSrno of the answer at each spinner entry after the empty first one.
		List<int> ansSrnos = new List<int> ();
		List<Spinner> spinners = new List<Spinner> ();

		/// <summary>
		/// One visible DragNDrop row: the item, its right answer's text, its AnsRand and AnsSel.
		/// </summary>
		public class DragItem
		{
			public int Srno;
			public int Rand;
			public int Sel;
			public string Item;
			public string Answer;
		}

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.DragNDrop);
			connection = new SqliteConnection ("Data Source=" + dbPath);
			connection.Open ();
			rev = Intent.GetIntExtra ("rev", -1);
			qid = Intent.GetIntExtra ("qid1", -1);
			int examType = Intent.GetIntExtra ("glbexamType", -1);
			pix = Resources.GetInteger (Resource.Integer.QstnSize);

			TextView txtQuesID = FindViewById<TextView> (Resource.Id.txtQuesID);
			txtQuesID.SetTextSize (ComplexUnitType.Sp, pix);
			txtQuesID.Text = "Question ID: " + qid;
			TextView txtInfo = FindViewById<TextView> (Resource.Id.txtInfo);
			txtInfo.SetTextSize (ComplexUnitType.Sp, pix);
			txtInfo.Text = GetQuestion (qid);

			List<DragItem> items = GetDragItems (qid);
			List<string> entries = new List<string> ();
			entries.Add ("");
			foreach (DragItem answer in items.OrderBy (d => d.Rand)) {
				ansSrnos.Add (answer.Srno);
				entries.Add (answer.Answer);
			}

			LinearLayout tableQues = FindViewById<LinearLayout> (Resource.Id.tableQues);
			foreach (DragItem item in items) {
				TextView txtItem = new TextView (this);
				txtItem.SetTextSize (ComplexUnitType.Sp, pix);
				txtItem.Text = item.Item;
				if (rev == 1) {
					txtItem.Text = item.Item + " — right answer: " + item.Answer;
				}
				tableQues.AddView (txtItem);
				Spinner spinner = new Spinner (this);
				spinner.Id = item.Srno;
				spinner.Adapter = new ArrayAdapter<string> (this, Resource.Layout.ListControl_ChildItem, entries);
				// IndexOf gives -1 for an AnsSel of 0, so that item shows the empty entry.
				spinner.SetSelection (ansSrnos.IndexOf (item.Sel) + 1);
				if (rev == 1) {
					spinner.Enabled = false;
				} else {
					int srno = item.Srno;
					spinner.ItemSelected += (sender, e) => ChoiceMade (srno, e.Position);
				}
				tableQues.AddView (spinner);
				spinners.Add (spinner);
			}

			Button btnShow = FindViewById<Button> (Resource.Id.Show);
			btnShow.Enabled = rev != 1 && (examType == 0 || examType == 500);
			btnShow.Click += cmdShow_Click;
			Button btnClose = FindViewById<Button> (Resource.Id.butClose);
			btnClose.Click += cmdClose_Click;
		}

		void ChoiceMade (int srno, int position)
		{
			int sel = 0;
			if (position > 0) {
				sel = ansSrnos [position - 1];
			}
			UpdateAnsSel (qid, srno, sel);
			GradeQuestion ();
		}

		/// <summary>
		/// The right answer of item k is the answer of row k, so each item gets its own AnsSrno.
		/// </summary>
		void cmdShow_Click (object sender, EventArgs e)
		{
			foreach (Spinner spinner in spinners) {
				UpdateAnsSel (qid, spinner.Id, spinner.Id);
				spinner.SetSelection (ansSrnos.IndexOf (spinner.Id) + 1);
			}
			GradeQuestion ();
		}

		/// <summary>
		/// The exam screen's connection is closed while this screen is open, so it is opened just
		/// around the flag update.
		/// </summary>
		void GradeQuestion ()
		{
			MainActivity.connection.Open ();
			if (CountWrongItems (qid) == 0) {
				MainActivity.RemoveInCorrectFlag (qid);
			} else {
				MainActivity.SetIncorrectFlag (qid);
			}
			MainActivity.connection.Close ();
		}

		public override void OnBackPressed ()
		{
			CloseScreen ();
		}

		void cmdClose_Click (object sender, EventArgs e)
		{
			CloseScreen ();
		}

		void CloseScreen ()
		{
			connection.Close ();
			if (rev == 1) {
				ExamReviewQues.connection.Open ();
			} else {
				MainActivity.connection.Open ();
			}
			Finish ();
		}

		public static string GetQuestion (int qid)
		{
			string qName = "";
			using (var command = connection.CreateCommand ()) {
				command.CommandText = "SELECT QName FROM Questions WHERE QId=@qid";
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				qName = Convert.ToString (command.ExecuteScalar ());
			}
			return qName;
		}

		public static List<DragItem> GetDragItems (int qid)
		{
			List<DragItem> items = new List<DragItem> ();
			int visible = 1;
			using (var command = connection.CreateCommand ()) {
				command.CommandText = "SELECT AnsSrno, AnsRand, AnsSel, ItemText, AnsText FROM DragNDrop WHERE QId=@qid AND Quesctlvisible=@visible ORDER BY AnsSrno";
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.Parameters.Add (new SqliteParameter ("@visible", visible));
				SqliteDataReader reader = command.ExecuteReader ();
				while (reader.Read ()) {
					DragItem item = new DragItem ();
					item.Srno = Convert.ToInt32 (reader ["AnsSrno"]);
					item.Rand = Convert.ToInt32 (reader ["AnsRand"]);
					item.Sel = Convert.ToInt32 (reader ["AnsSel"]);
					item.Item = reader ["ItemText"].ToString ();
					item.Answer = reader ["AnsText"].ToString ();
					items.Add (item);
				}
			}
			return items;
		}

		public static void UpdateAnsSel (int qid, int srno, int sel)
		{
			using (var command = connection.CreateCommand ()) {
				command.CommandText = "UPDATE DragNDrop SET AnsSel=@sel WHERE QId=@qid AND AnsSrno=@srno";
				command.Parameters.Add (new SqliteParameter ("@sel", sel));
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.Parameters.Add (new SqliteParameter ("@srno", srno));
				command.ExecuteNonQuery ();
			}
		}

		/// <summary>
		/// Counts the visible items not matched to their own answer; 0 means the question is right.
		/// </summary>
		public static int CountWrongItems (int qid)
		{
			int wrong = 0;
			int visible = 1;
			using (var command = connection.CreateCommand ()) {
				command.CommandText = "SELECT COUNT(*) FROM DragNDrop WHERE QId=@qid AND Quesctlvisible=@visible AND AnsSel<>AnsSrno";
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.Parameters.Add (new SqliteParameter ("@visible", visible));
				wrong = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return wrong;
		}
	}
}
