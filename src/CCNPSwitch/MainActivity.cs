/*
 * Runs one question session against a local SQLite file and keeps its progress in session tables
 * rather than in memory. OnCreate opens a static connection that every static helper below uses,
 * clears the per-session tables, and fills QuestIds with this session's question order:
 * sequential, random or bookmarked, chosen by the "Exam" extra. It then draws the first question.
 * populateExamScreen builds radio buttons, checkboxes or nothing according to the question type,
 * and those widgets write into AnsSelected as they change. Before each move, reset, show-answer,
 * review or exit, updatebookmark, updateattemptedQues and updateincorrect copy the on-screen state
 * into the bookmark tables and the QuestIds flags. Navigation walks QuestIds by Index, or only its
 * bookmarked, unattempted or incorrect rows when the review screen's result turns on one of the
 * static filter flags.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Mono.Data.Sqlite;
using Android.Util;
using Android.Graphics;

namespace CCNPSwitch
{
	/// <summary>
	/// The activity handles keyboard, orientation and screen-size changes itself, so rotating the device keeps
	/// the running timer and in-memory exam state instead of recreating the screen.
	/// </summary>
	[Activity (Label = "Exam", MainLauncher = false, Icon= "@drawable/se", ConfigurationChanges= Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize,Theme="@android:style/Theme.Light")]			
	public class MainActivity : Activity
	{
		/// <summary>
		/// Database file in the app's personal folder; every new connection in this class opens
		/// this same path.
		/// </summary>
		string dbPath = System.IO.Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal),"ccnpswitch.sqlite");
		/// <summary>
		/// Shared by every static helper, which assumes it is already open; it is closed before
		/// each child screen is started.
		/// </summary>
		public static SqliteConnection connection;
		/// <summary>
		/// Navigation filters checked by cmdPrev_Click and cmdNext_Click in the order bookmarked,
		/// unanswered, incorrect; cmdReview_Click clears all three, and OnActivityResult then sets
		/// at most one.
		/// </summary>
		public static bool bkques = false;
		public static bool unans = false;
		public static bool incor = false;
		/// <summary>
		/// Read when the review screen returns without an Ok result, to find the Index of the
		/// question to resume on.
		/// </summary>
		public static int tempqid;
		/// <summary>
		/// 1-based position shown as "Serial No"; in a filtered mode it counts steps within the
		/// filtered list, not the QuestIds Index.
		/// </summary>
		int serialnumber = 1;
		/// <summary>
		/// Sizes of the three filtered lists; each is compared with serialnumber to detect the last
		/// question.
		/// </summary>
		int totQuesbookmarked;
		int totQuesUnans;
		int totQuesIncorr;
		public static int totQuesPassed=0;
		/// <summary>
		/// Set to 1 just before the notes screen is opened.
		/// </summary>
		public static int blnNotes;
		/// <summary>
		/// Denominator of "Serial No x of y" and the last-question bound in unfiltered navigation.
		/// </summary>
		int totQues;
		/// <summary>
		/// First QId of the block that the sequential and random population methods draw from.
		/// </summary>
		int ques;
		/// <summary>
		/// Session length in milliseconds, passed to CountDown.
		/// </summary>
		int ExTime;
		/// <summary>
		/// Read from the intent and passed on to the review and grade screens.
		/// </summary>
		public static int cid;
		/// <summary>
		/// Count of AnsSelected rows for the current question; 0 means nothing has been answered
		/// yet.
		/// </summary>
		int RecAnsSel;
		/// <summary>
		/// Current question's QId; qindex below is its 1-based position in QuestIds.
		/// </summary>
		int qid;
		int qindex;
		/// <summary>
		/// Chosen single-choice option, 1-based, matching Answers.[Index].
		/// </summary>
		int rdoSelected;
		/// <summary>
		/// One 0/1 slot per option of the current multi-select question; slot i stands for option
		/// i+1 and is kept in step by MainActivity_CheckedChange.
		/// </summary>
		int [] ckSelected;
		/// <summary>
		/// 1 once the current single-choice question has a stored answer; updateattemptedQues reads
		/// it.
		/// </summary>
		int quesAttempted;	
		string ExName;
		/// <summary>
		/// Question type code from Questions.QType ("S", "M", "DT1" or "DT2"); it is trimmed before
		/// each comparison.
		/// </summary>
		string qType;
		/// <summary>
		/// Exhibit path; the text "NA" means the question has no exhibit.
		/// </summary>
		string qImage;
		/// <summary>
		/// Session kind from the "Exam" extra. Kinds 0 and 500 use the BookMark table and allow
		/// Show Answer; every other kind uses BookMarkExam.
		/// </summary>
		public static int glbExamType ;
		/// <summary>
		/// Number of Answers rows for the current question, refreshed by populateExamScreen.
		/// </summary>
		int OptionsNum;

		/// <summary>
		/// Created in OnCreate with a total in milliseconds, a 1000 ms tick and this activity, and
		/// started as the last step there.
		/// </summary>
		CountDown timer;
		/// <summary>
		/// OnCreate sets prodActive to 1 before testing it, so the switch branch is the one that
		/// runs; finalExam is 1 only for kind 2 and widens the random draw range.
		/// </summary>
		int prodActive,finalExam;	
		/// <summary>
		/// Notes button; its text turns green when the current question has a User_Notes row.
		/// </summary>
		Button cmdNotestemp;
		/// <summary>
		/// Text size in sp, read from an integer resource and applied to every generated view.
		/// </summary>
		public int pix;

	
		/// <summary>
		/// Handles the return from the review screen that cmdReview_Click starts for a result. With
		/// an Ok result, "pos" of -1 plus "selected" 1, 2 or 3 enters the bookmarked, unanswered or
		/// incorrect filter; any other pos jumps straight to that QuestIds Index. Without Ok, the
		/// session resumes at tempqid. Each path resets quesAttempted and then redraws through
		/// populateExamScreen.
		/// </summary>
		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
			if (resultCode == Result.Ok) {
				// cmdReview_Click closed the shared connection before starting the review, so a
				// fresh one is opened here.
				connection = new SqliteConnection ("Data Source=" + dbPath);
				connection.Open ();
				// Both extras default to -1, which matches none of the selected branches below.
				int pos = data.GetIntExtra ("pos", -1);
				pix = Resources.GetInteger (Resource.Integer.literal);
				int selected = data.GetIntExtra ("selected", -1);
				if (pos == -1) {
					if (selected == 1) {
						// Kinds 0 and 500 count BookMark rows, while the other kinds count
						// BookMarkExam rows. Both start from the lowest bookmarked Index in
						// QuestIds, which cmdReview_Click synced from the bookmark table just
						// before review.
						if (glbExamType == 0 || glbExamType==500) {
							bkques = true;
							totQuesbookmarked = GetTotQuesBookmarked ();	
							serialnumber = 1;
							// GetMinIndexBk returns the lowest Index, and GetQidIndex turns it
							// into a QId. The unanswered and incorrect branches in study
							// mode use the QId directly instead.
							qindex = GetMinIndexBk ();	
							qid = GetQidIndex (qindex);
							totQues = totQuesbookmarked;
							quesAttempted = 0;
							populateExamScreen (qid);           
						} else {
							bkques = true;
							totQuesbookmarked = GetTotQuesBookmarkedExam ();	
							serialnumber = 1;
							qindex = GetMinIndexBk ();	
							qid = GetQidIndex (qindex);
							totQues = totQuesbookmarked;
							quesAttempted = 0;
							populateExamScreen (qid);  
						}
					} else if (selected == 2) {
						if (glbExamType == 0 || glbExamType==500) {
							unans = true;
							totQuesUnans = GetTotQuesUnAns ();
							totQues = totQuesUnans;							
							serialnumber = 1;
							// Study kinds start at the lowest unattempted QId, while exam kinds
							// start at the lowest unattempted Index. For example, if Index 1 holds
							// QId 40 and Index 2 holds QId 7, study mode starts at 7 and exam mode
							// at 40.
							qid = GetMinQidUAns ();
							quesAttempted = 0;
							populateExamScreen (qid);
						} else {
							unans = true;
							totQuesUnans = GetTotQuesUnAns ();
							totQues = totQuesUnans;							
							serialnumber = 1;
							int unansIndex=GetMinIndexUAnsExamMode();
							qid = GetQidIndex (unansIndex);
							quesAttempted = 0;
							populateExamScreen (qid);							
						}
					} else if (selected == 3) {
						incor = true;
						totQuesIncorr = GetTotQuesIncorr ();
						totQues = totQuesIncorr;						
						serialnumber = 1;
						// Returns the first incorrect row in Index order, so the filtered list
						// starts at the earliest incorrect question of the session.
						qid = GetMinQidIncorr ();
						quesAttempted = 0;
						populateExamScreen (qid);
					}
				} else {
					// pos is a QuestIds Index here, so serialnumber and qindex both equal it in
					// unfiltered navigation.
					bkques = false;
					pix = Resources.GetInteger (Resource.Integer.literal);					
					totQues = GetQuestIdRecCount ();
					serialnumber = pos;
					qid = GetQidIndex (pos);
					qindex = pos;
					quesAttempted = 0;
					populateExamScreen (qid);					
				}
			} else {
				// Without an Ok result no new connection is opened here; the session continues at
				// tempqid's Index in unfiltered order.
				pix = Resources.GetInteger (Resource.Integer.literal);
				totQues = GetQuestIdRecCount ();
				serialnumber = GetIndex (tempqid);
				qid = GetQidIndex (serialnumber);
				qindex = serialnumber;
				quesAttempted = 0;
				populateExamScreen (qid);
				
			}	
				
		}

		/// <summary>
		/// Clearing the session tables must come before population: populateRandomQuesIDMain skips
		/// QIds already in QuestIds, and populateQuesIDNew inserts fresh rows. The buttons are
		/// wired only after the first question is drawn, and the timer is started last.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Main);
			connection = new SqliteConnection ("Data Source=" + dbPath);
			connection.Open ();	
			pix = Resources.GetInteger (Resource.Integer.literal);				
			// -1 when the extra is absent.
			glbExamType = Intent.GetIntExtra ("Exam", -1);			
			prodActive = 1;

			if (prodActive == 0) {
				timer = new CountDown (1800000, 1000, this);
				if (glbExamType == 0) {
					cid = Intent.GetIntExtra ("cid", -1);
					ques = Intent.GetIntExtra ("ques", -1);
					totQues = Intent.GetIntExtra ("totques", -1);					
					qindex = 1;
				}
			
				if (glbExamType == 1) {
					cid = Intent.GetIntExtra ("cid", -1);
					ques = Intent.GetIntExtra ("ques", -1);
					totQues = Intent.GetIntExtra ("totques", -1);
					ExTime = Intent.GetIntExtra ("extime", -1);
					qindex = 1;				
					FindViewById<Button> (Resource.Id.cmdFlash).Enabled = false;
					FindViewById<Button> (Resource.Id.cmdShowAns).Enabled = false;
				}
			} else {
				// Kind 0 runs 10800000 ms (3 h) over totques consecutive QIds. Kind 1 uses the
				// intent's extime over a random draw. Kind 2 runs 3600000 ms (1 h) over every
				// question with finalExam set. Kind 500 rebuilds the session from bookmarked
				// questions.
				switch (glbExamType) {
				case 0:
					timer = new CountDown (10800000, 1000, this);
					cid = Intent.GetIntExtra ("cid", -1);
					ques = Intent.GetIntExtra ("ques", -1);
					totQues = Intent.GetIntExtra ("totques", -1);
					qindex = 1;	
					finalExam = 0;
					break;
				case 1:
					cid = Intent.GetIntExtra ("cid", -1);
					ques = Intent.GetIntExtra ("ques", -1);
					qindex = 1;
					totQues = Intent.GetIntExtra ("totques", -1);
					ExTime = Intent.GetIntExtra ("extime", -1);					
					timer = new CountDown (ExTime, 1000, this);					
					FindViewById<Button> (Resource.Id.cmdFlash).Enabled = false;
					FindViewById<Button> (Resource.Id.cmdShowAns).Enabled = false;					
					finalExam = 0;
					break;
				case 2:
					cid = Intent.GetIntExtra ("cid", -1);
					ques = 1;
					qindex = 1;
					totQues = GetTotQues ();
					ExTime = 3600000;
					timer = new CountDown (ExTime, 1000, this);					
					FindViewById<Button> (Resource.Id.cmdFlash).Enabled = false;
					FindViewById<Button> (Resource.Id.cmdShowAns).Enabled = false;
					finalExam = 1;
					break;
				case 500:
					timer = new CountDown (10800000, 1000, this);
					cid = Intent.GetIntExtra ("cid", -1);
					qindex = 1;
					// GetQidIndex and GetTotQuesBookmarked run before DeleteQuestId and
					// DeleteBookMark below, so they read rows left from the previous session; the
					// kind 500 population path does not use ques.
					ques = GetQidIndex (qindex);
					totQues = GetTotQuesBookmarked ();
					finalExam = 0;
					break;					
				}
			}
			// Every session starts with empty QuestIds, AnsSelected, User_Notes and BookMarkExam
			// and with zeroed DragNDrop state; the BookMark table is kept except in kind 500,
			// which rebuilds it.
			DeleteQuestId ();
			DeleteAnsSelected ();
			DeleteUserNotes ();
			DeleteDragNDropRand ();
			DeleteBookMarkExam ();				
			if (glbExamType == 1 || glbExamType == 2) {
				populateRandomQuesIDMain (ques, totQues);
			}
			else if (glbExamType == 500) {
				// Fills QuestIds from Questions.bkmark, then replaces BookMark with one row per
				// QuestIds entry, using SrNo = Index, so each question of this session starts
				// bookmarked.
				populateQuesIDBookmarked ();
				DeleteBookMark ();
				populateBookmarkTable ();
			} else {
				populateQuesIDMain (ques, totQues);
			}
			ExName = GetExamName ();
			TextView txtExName = FindViewById<TextView> (Resource.Id.txtExName);
			txtExName.SetTextSize (ComplexUnitType.Sp, pix);
			txtExName.Text = ExName;
			var txtfeedback = FindViewById<TextView> (Resource.Id.txtfeedback);
			txtfeedback.Click += txtfeedback_click;			
			// qindex is 1 after every branch above, so the first question shown is the one at
			// Index 1.
			qid = GetQidIndex (qindex);
			populateExamScreen (qid);	 



			TextView txtDate = FindViewById<TextView> (Resource.Id.txtDate);
			txtDate.SetTextSize (ComplexUnitType.Sp, pix);
			DateTime daVal = System.DateTime.Today;
			// Day name, a comma, then month/day/year without zero padding.
			string sDate = daVal.DayOfWeek.ToString () + "," + daVal.Month + "/" + daVal.Day + "/" + daVal.Year;
			txtDate.Text = sDate;
				
			Button cmdNext = FindViewById<Button> (Resource.Id.cmdNext);
			Button cmdPrev = FindViewById<Button> (Resource.Id.cmdPrev);
			Button cmdShowAns = FindViewById<Button> (Resource.Id.cmdShowAns);
			Button cmdReset = FindViewById<Button> (Resource.Id.cmdReset);
			Button cmdFlash = FindViewById<Button> (Resource.Id.cmdFlash);
			Button cmdNotes = FindViewById<Button> (Resource.Id.cmdNotes);
			Button cmdReview = FindViewById<Button> (Resource.Id.cmdReview);
			Button cmdEnd = FindViewById<Button> (Resource.Id.cmdEnd);
			Button cmdExihibit = FindViewById<Button> (Resource.Id.cmdExihibit);

			cmdNext.Click += cmdNext_Click;
			cmdPrev.Click += cmdPrev_Click;
			cmdShowAns.Click += cmdShowAns_Click;
			cmdReset.Click += cmdReset_Click;
			cmdFlash.Click += cmdFlash_Click;
			cmdNotes.Click += cmdNotes_Click;
			cmdReview.Click += cmdReview_Click;
			cmdEnd.Click += cmdEnd_Click;
			cmdExihibit.Click += cmdExihibit_Click;
			timer.Start ();
		}


		/// <summary>
		/// Gives the QuestIds row at Index i the BookMark SrNo i, so SrNo runs 1..count without
		/// gaps, which UpdateBookMarkInQues relies on.
		/// </summary>
		public void populateBookmarkTable ()
		{
			int totbmark = GetQuestIdRecCount ();	
			for (int i = 1; i <= totbmark; i++) {
				int qid = GetQidIndex (i);
				InsertBookMarkTable (qid, i);
			}
		}	

		/// <summary>
		/// Scans QIds 1..GetTotQues(), so it assumes Questions holds consecutive QIds starting at
		/// 1. Only rows with bkmark 1 get the next Index, so for bkmark flags on QIds 3, 8 and 9
		/// the Indexes are 1→3, 2→8, 3→9.
		/// </summary>
		public void populateQuesIDBookmarked ()
		{
			int total = GetTotQues ();
			int bkm;
			int index = 0;
			for (int i = 1; i <= total; i++) {
				bkm = CheckQuestionBookmark (i);
				if (bkm == 1) {
					index++;
					int catid = GetCatId (i);

					if (GetQuestonType (i).Trim () == "DT2") {
						int OptionsNum = GetDargQuesOptionsNum (i);
						// DeleteDragNDropRand zeroed every AnsRand during OnCreate, so a nonzero
						// count of visible unshuffled items means this drag question still needs
						// its item order randomized.
						int iexist = CheckDragDropQuesRand (i);
						if (iexist != 0) {
							RandomizeQuestions (OptionsNum, i);
						}
							
					}
					populateQuesIDNew (index, i, catid, bkm);					
				}
			}
			return;
		}

		
		/// <summary>
		/// Gives Index 1..totQues to consecutive QIds starting at ques; for example, ques 21 and
		/// totQues 5 give Index 1→21 up to Index 5→25. In this order, QId rises with Index, which
		/// the QId-ordered bookmark and unanswered lookups depend on.
		/// </summary>
		public void populateQuesIDMain (int ques, int totQues)
		{
			int i;
			int bkMark = 0;
			for (i = 1; i <= totQues; i++) {
				int catid = GetCatId (ques);
				
				if (GetQuestonType (ques).Trim () == "DT2") {
					int OptionsNum = GetDargQuesOptionsNum (ques);
					int iexist = CheckDragDropQuesRand (ques);
					if (iexist != 0) {
						RandomizeQuestions (OptionsNum, ques);
					}											
				}
				// Carries the persisted Questions.bkmark flag into QuestIds.Bookmarked.
				bkMark=CheckQuestionBookmark (ques);
				populateQuesIDNew (i, ques, catid, bkMark);					
				ques = ques + 1;
			}
		}


			
		/// <summary>
		/// Random.Next excludes its upper bound, so the result lies in [startpointer, startpointer
		/// + total); for example, startpointer 11 and total 10 give 11..20.
		/// </summary>
		public static int GenerateRandomNumber (int startpointer, int total)
		{
			int lowerBound = startpointer;
			int upperBund = startpointer + total;
			Random objrnd = new Random ();
			int randnum = objrnd.Next (lowerBound, upperBund);
			return randnum;
		}
	
		
		/// <summary>
		/// Opens a send intent with the message/rfc822 type so that mail apps handle it, with a
		/// subject that carries the exam name and the current QId and an empty body.
		/// </summary>
		void txtfeedback_click (object sender, EventArgs e)
		{
			String sExName = GetExamName ();	
			String subj = "Feedback : " + sExName + " - Question ID : " + qid.ToString ();		
			var email = new Intent (Intent.ActionSend);
			email.PutExtra (Intent.ExtraEmail, new string[]{ "feedback@vendor.example" });
			email.PutExtra (Intent.ExtraSubject, subj);
			email.PutExtra (Intent.ExtraText, "");
			email.SetType ("message/rfc822");
			StartActivity (email);
		
		}
		
		
		/// <summary>
		/// Draws QIds until totQues distinct ones are stored, retrying on any value already in
		/// QuestIds, so the draw range must hold at least totQues QIds for the loop to finish.
		/// Bookmarks are always written as 0 here.
		/// </summary>
		public void populateRandomQuesIDMain (int ques, int totQues)
		{
			int i, randnum, catid, total;
			total = GetTotQues ();	
			// With finalExam the range spans all GetTotQues() questions from ques; kind 2 passes
			// ques 1 and the full count, so the session is a shuffle of every QId.
			if (finalExam == 1) {
				i = 1;
				while (i <= totQues) {
					randnum = GenerateRandomNumber (ques, total);	
					int iexist1 = CheckQidInQuestId (randnum);
					if (iexist1 == 0) {
						catid = GetCatId (randnum);
						
						if (GetQuestonType (randnum).Trim () == "DT2") {
							int OptionsNum = GetDargQuesOptionsNum (randnum);
							int iexist = CheckDragDropQuesRand (randnum);
							if (iexist != 0) {
								RandomizeQuestions (OptionsNum, randnum);
							}										
						}
						populateQuesIDNew (i, randnum, catid, 0);
						i++;
					}
				}
			} else {
				i = 1;
				while (i <= totQues) {
					// The range size equals totQues, so the session becomes a permutation of the
					// block; for example, ques 11 and totQues 10 place QIds 11..20 in random order
					// at Index 1..10.
					randnum = GenerateRandomNumber (ques, totQues);	
					int iexist1 = CheckQidInQuestId (randnum);
					if (iexist1 == 0) {
						catid = GetCatId (randnum);
						
						if (GetQuestonType (randnum).Trim () == "DT2") {
							int OptionsNum = GetDargQuesOptionsNum (randnum);
							int iexist = CheckDragDropQuesRand (randnum);
							if (iexist != 0) {
								RandomizeQuestions (OptionsNum, randnum);
							}										
						}
						populateQuesIDNew (i, randnum, catid, 0);
						i++;
					}
				}
			}
			
		}
		
		
		/// <summary>
		/// For DT2 questions the exhibit button acts as "Drag &amp; Drop" (see GenerateQues) and
		/// opens the drag screen with rev 0 and the exam kind; for other types it opens the exhibit
		/// screen with the image path. The shared connection is closed before either screen starts.
		/// </summary>
		void cmdExihibit_Click (object sender, EventArgs e)
		{
			if (qType.Trim () == "DT2") {
				connection.Close ();
				var intent = new Intent (this, typeof(DragNDropActivity));
				intent.PutExtra ("rev",0);				
				intent.PutExtra ("qid1",qid);
				intent.PutExtra ("glbexamType",glbExamType);
				StartActivity (intent);
			} else {
				connection.Close ();
				var intent = new Intent (this, typeof(ExhibitActivity));
				intent.PutExtra ("qid1",qid);
				intent.PutExtra ("QImage", qImage);
				StartActivity (intent);
			}
		}
		
		/// <summary>
		/// Stores the current question's state first. For kinds 0 and 500 it then copies the
		/// BookMark rows into Questions.bkmark, which outlives the session, so the next sequential
		/// or bookmarked session picks them up. Only then does it close the connection and open the
		/// grade screen with res 0.
		/// </summary>
		public void EndExam ()
		{
			unans = false;
			incor = false;
			bkques = false;				
			updatebookmark ();
			updateattemptedQues ();
			updateincorrect ();
			if (glbExamType == 0 || glbExamType == 500) {
				UpdateBookMarkInQues ();
			}
			connection.Close ();
			var intent = new Intent (this, typeof(GradeActivity));
			intent.PutExtra ("Canid",cid);
			intent.PutExtra ("ExamType", glbExamType);
			intent.PutExtra ("res",0);
			StartActivity (intent);
			Finish ();
		}

		/// <summary>
		/// Replaces the default back behaviour with a non-cancelable confirmation; "No" just
		/// dismisses the dialog and the session continues.
		/// </summary>
		public override void OnBackPressed ()
		{
			AlertDialog.Builder alert = new AlertDialog.Builder (this);
			alert.SetMessage ("Do you want to end the exam?");
			alert.SetCancelable (false);
			alert.SetPositiveButton ("Yes", delegate(object sender, DialogClickEventArgs e) {
				EndExam ();
			});
			alert.SetNegativeButton ("No", delegate(object sender, DialogClickEventArgs e) {
				return;
			});
			alert.Create ().Show ();	
			
		}

		void cmdEnd_Click (object sender, EventArgs e)
		{
			AlertDialog.Builder alert = new AlertDialog.Builder (this);
			alert.SetMessage ("Do you want to end the exam?");
			alert.SetCancelable (false);
			alert.SetPositiveButton ("Yes", delegate(object sender1, DialogClickEventArgs e1) {
				EndExam ();
			});
			alert.SetNegativeButton ("No", delegate(object sender2, DialogClickEventArgs e2) {
				return;
			});
			alert.Create ().Show ();
		}
		/// <summary>
		/// Stores the current state and rebuilds QuestIds.Bookmarked from the bookmark table so
		/// that the review screen and the later bookmark filter see current flags. The screen is
		/// started for a result with request code 0, which brings control back to OnActivityResult.
		/// </summary>
		void cmdReview_Click (object sender, EventArgs e)
		{
			updatebookmark ();
			UpdateBookMarkInQuesId ();
			updateattemptedQues ();
			updateincorrect ();
			unans = false;
			bkques = false;
			incor = false;
			connection.Close ();
			var intent = new Intent (this, typeof(ReviewActivity));
			intent.PutExtra ("Canid", cid);	
			intent.PutExtra ("glbexamType", glbExamType);
			intent.PutExtra ("qid",qid);		
			StartActivityForResult (intent,0);
		}
		
		void cmdNotes_Click (object sender, EventArgs e)
		{			
			connection.Close ();			
			// Static flag raised before the notes screen opens.
			blnNotes = 1;
			var intent = new Intent (this, typeof(Notes));
			intent.PutExtra ("qid1", qid);
			intent.PutExtra ("res", 0);
			StartActivity (intent);
		}
		
		void cmdFlash_Click (object sender, EventArgs e)
		{
			connection.Close ();
			var intent = new Intent (this, typeof(FlashCard));
			intent.PutExtra ("rev", 0);
			intent.PutExtra ("qid1", qid);			
			StartActivity (intent);
		}
		
		/// <summary>
		/// For "S" questions it deletes the stored answer and redraws the radios unselected. For
		/// "M" questions it deletes each option's row, and GenerateChekBox then redraws the boxes
		/// and zeroes ckSelected. Drag types clear nothing. The flags are written afterwards, so a
		/// reset question is marked unattempted and incorrect.
		/// </summary>
		void cmdReset_Click (object sender, EventArgs e)
		{
			if (qType.Trim () == "S") {
				ResetAnsSel (qid);
				rdoSelected = 0;
				RecAnsSel = 0;
				quesAttempted = 0;
				GenerateRadioBtn (OptionsNum, qid);
			}
			if (qType.Trim () == "M") {
				for (int i = 1; i <= OptionsNum; i++) {
					ResetAnsSelchk (qid, i);
				}
				GenerateChekBox (OptionsNum, qid);
			}
			updatebookmark ();
			updateattemptedQues ();
			updateincorrect ();
		}
		
		/// <summary>
		/// For "S" questions it stores the correct option, inserting or updating the row. For "M"
		/// questions it first unchecks every box, which deletes their rows and zeroes ckSelected
		/// through MainActivity_CheckedChange. It then inserts and checks each correct option. The
		/// flag updates at the end therefore see a correct answer.
		/// </summary>
		void cmdShowAns_Click (object sender, EventArgs e)
		{
			
			qType = GetQuestonType (qid);
			if (qType.Trim () == "S") {	
				int corans = int.Parse (GetCorAnsS (qid));
				RecAnsSel = CheckIfAnsRecPresent (qid);
				if (RecAnsSel == 0) {
					populateAnsSel (qid, corans);
				} else {
					UpdateAnsSel (corans, qid);
				}
				// Radio and checkbox view ids are 0-based option positions, so option n is found
				// under id n-1.
				RadioButton rdobtn = FindViewById<RadioButton> (corans - 1);
				rdobtn.Checked = true;
				quesAttempted = 1;
			}
			if (qType.Trim () == "M") {
				for (int i = 0; i < OptionsNum; i++) {
					CheckBox chkT = FindViewById<CheckBox> (i);
					chkT.Checked = false;
				}	
				List<string> lstCorAns = GetCorAnsM (qid);
				foreach (string sUserAns in lstCorAns) {
					int chkans = int.Parse (sUserAns);
					populateAnsSelM (qid, chkans);
					CheckBox chkT = FindViewById<CheckBox> (chkans - 1);
					chkT.Checked = true;
				}
			}
			updatebookmark ();
			updateattemptedQues ();
			updateincorrect ();
		}
		
		/// <summary>
		/// The filter modes are tried in the order bookmarked, unanswered, incorrect, then plain.
		/// Each branch stores the current question's state before moving, so leaving a question
		/// saves its answer flags. At the first question an alert is shown and nothing moves.
		/// </summary>
		void cmdPrev_Click (object sender, EventArgs e)
		{
			if (bkques==true) {
				updatebookmark ();
				updateattemptedQues ();
				updateincorrect ();
				if (serialnumber == 1) {
					AlertDialog.Builder alert5 = new AlertDialog.Builder (this);
					alert5.SetMessage ("You are at first question");
					alert5.SetCancelable (false);
					alert5.SetPositiveButton ("OK", delegate(object sender55, DialogClickEventArgs e5) {
						return;
					});
					alert5.Create ().Show ();
					updateattemptedQues ();
					updateincorrect ();
					updatebookmark ();	
				} else {
					if (glbExamType == 0 || glbExamType == 500) {
						serialnumber = serialnumber - 1;				
						qindex = GetIndex (qid);
						// Filtered moves re-derive qindex from the current QId and ask for the
						// nearest matching earlier row. The study variant orders by QId DESC and
						// the exam variant by Index DESC; in kinds 0 and 500, QId rises with
						// Index, so both pick the nearest earlier row.
						qid = GetPrevBkQid (qindex);
						populateExamScreen (qid);				
					} else {
						serialnumber = serialnumber - 1;				
						qindex = GetIndex (qid);
						qid = GetPrevBkQidExam(qindex);
						populateExamScreen (qid);										
					}
				}
			}
			
			else if (unans==true) {
				updatebookmark ();
				updateattemptedQues ();
				updateincorrect ();
				// ExecuteScalar gives null when no row matches, and Convert.ToInt32 turns that
				// into 0, so 0 here means no earlier unattempted question exists.
				if (serialnumber == 1 || GetPrevUnansQid (GetIndex (qid)) == 0) {
						AlertDialog.Builder alert6 = new AlertDialog.Builder (this);
						alert6.SetMessage ("You are at first question");
						alert6.SetCancelable (false);
						alert6.SetPositiveButton ("OK", delegate(object sender66, DialogClickEventArgs e6) {
							return;
						});
						alert6.Create ().Show ();
						updateattemptedQues ();
						updateincorrect ();
						updatebookmark ();				
				} else {
					if (glbExamType == 0 || glbExamType == 500) {					
						serialnumber = serialnumber - 1;	
						qindex = GetIndex (qid);
						qid = GetPrevUnansQid (qindex);
						populateExamScreen (qid);				
					} else {					
						serialnumber = serialnumber - 1;
						qindex = GetIndex (qid);
						qid = GetPrevUnansQidExam(qindex);
						populateExamScreen (qid);							
					}
				}
			}
			
			else if (incor == true) {
				updatebookmark ();
				updateattemptedQues ();
				updateincorrect ();
				// Incorrect navigation uses the Index-ordered lookup for every exam kind.
				if (serialnumber == 1 || GetPrevIncorrQid (GetIndex (qid)) == 0) {
					AlertDialog.Builder alert7 = new AlertDialog.Builder (this);
					alert7.SetMessage ("You are at first question");
					alert7.SetCancelable (false);
					alert7.SetPositiveButton ("OK", delegate(object sender77, DialogClickEventArgs e7) {
						return;
					});
					alert7.Create ().Show ();
					updateattemptedQues ();
					updateincorrect ();
					updatebookmark ();				
				} else {
					
					serialnumber = serialnumber - 1;				
					qindex = GetIndex (qid);
					qid = GetPrevIncorrQid (qindex);
					populateExamScreen (qid);										
				}
			}
			
			else {
				updatebookmark ();
				updateattemptedQues ();
				updateincorrect ();
				if (serialnumber == 1) {
					AlertDialog.Builder alert = new AlertDialog.Builder (this);
					alert.SetMessage ("You are at first question");
					alert.SetCancelable (false);
					alert.SetPositiveButton ("OK", delegate(object sender5, DialogClickEventArgs e5) {
						return;
					});
					alert.Create ().Show ();
					updateattemptedQues ();
					updateincorrect ();
					updatebookmark ();				
				} else {
					// Unfiltered mode steps Index and serialnumber together, since both count the
					// same order.
					serialnumber = serialnumber - 1;
					qindex = qindex - 1;
					qid = GetQidIndex (qindex);
					populateExamScreen (qid);
				}
			}
			
			
		}
		
		/// <summary>
		/// Mirrors cmdPrev_Click. The last question is reached when serialnumber equals the
		/// filtered total or when no later matching row exists (a lookup result of 0), and then an
		/// alert is shown instead of moving.
		/// </summary>
		void cmdNext_Click (object sender, EventArgs e)
		{
			if (bkques==true) {
				updatebookmark ();
				updateattemptedQues ();
				updateincorrect ();
				if (serialnumber == totQuesbookmarked || GetNextBkQid (GetIndex (qid)) == 0) {
					AlertDialog.Builder alert = new AlertDialog.Builder (this);
					alert.SetMessage ("You are at last question");
					alert.SetCancelable (false);
					alert.SetPositiveButton ("OK", delegate(object sender1, DialogClickEventArgs e1) {
						return;
					});
					alert.Create ().Show ();
					updateattemptedQues ();
					updateincorrect ();
					updatebookmark ();	
				} else {
					if (glbExamType == 0 || glbExamType == 500) {
						serialnumber = serialnumber + 1;							
						qindex = GetIndex (qid);
						qid = GetNextBkQid (qindex);
						populateExamScreen (qid);				
					} else {
						serialnumber = serialnumber + 1;							
						qindex = GetIndex (qid);
						// The exam variants order by [Index], so the first row returned is the
						// nearest later match.
						qid = GetNextBkQidExam (qindex);
						populateExamScreen (qid);										
					}
				}
			} else if (unans==true) {
				updatebookmark ();
				updateattemptedQues ();
				updateincorrect ();
				if (serialnumber == totQuesUnans || GetNextUnansQid (GetIndex (qid)) == 0) {
					AlertDialog.Builder alert = new AlertDialog.Builder (this);
					alert.SetMessage ("You are at last question");
					alert.SetCancelable (false);
					alert.SetPositiveButton ("OK", delegate(object sender2, DialogClickEventArgs e2) {
						return;
					});
					alert.Create ().Show ();
					updateattemptedQues ();
					updateincorrect ();
					updatebookmark ();	
				} else {
					if (glbExamType == 0 || glbExamType == 500) {
						serialnumber = serialnumber + 1;						
						qindex = GetIndex (qid);
						qid = GetNextUnansQid (qindex);
						populateExamScreen (qid);				
					} else {
						serialnumber = serialnumber + 1;						
						qindex = GetIndex (qid);
						qid = GetNextUnansQidExam (qindex);
						populateExamScreen (qid);										
					}
				}
			} else if (incor == true) {
				updatebookmark ();
				updateattemptedQues ();
				updateincorrect ();
				if (serialnumber == totQuesIncorr || GetNextIncorrQid (GetIndex (qid)) == 0) {
					AlertDialog.Builder alert = new AlertDialog.Builder (this);
					alert.SetMessage ("You are at last question");
					alert.SetCancelable (false);
					alert.SetPositiveButton ("OK", delegate(object sender3, DialogClickEventArgs e3) {
						return;
					});
					alert.Create ().Show ();
					updateattemptedQues ();
					updateincorrect ();
					updatebookmark ();	
				} else {
					
					serialnumber = serialnumber + 1;					
					qindex = GetIndex (qid);
					qid = GetNextIncorrQid (qindex);
					populateExamScreen (qid);										
				}
			} else {
				updatebookmark ();
				updateattemptedQues ();
				updateincorrect ();
				// In unfiltered mode the bound is totQues, the number of rows placed in QuestIds
				// by OnCreate.
				if (serialnumber == totQues) {
					AlertDialog.Builder alert = new AlertDialog.Builder (this);
					alert.SetMessage ("You are at last question");
					alert.SetCancelable (false);
					alert.SetPositiveButton ("OK", delegate(object sender4, DialogClickEventArgs e4) {
						return;
					});
					alert.Create ().Show ();
					updateattemptedQues ();
					updateincorrect ();
					updatebookmark ();	
				} else {
					serialnumber = serialnumber + 1;
					qindex = qindex + 1;
					qid = GetQidIndex (qindex);
					populateExamScreen (qid);
				}
			}
			
			
		}
		
		/// <summary>
		/// Makes the bookmark table match the checkbox: a checked, unstored question is appended
		/// with SrNo = max + 1, and an unchecked, stored one is deleted and every later SrNo moved
		/// down by one. For example, SrNos 1, 2, 3 for QIds 5, 9, 12 become 1, 2 for QIds 5, 12
		/// when 9 is unchecked, so SrNo stays 1..n without gaps.
		/// </summary>
		public void updatebookmark ()
		{
			Boolean chk;
			if (glbExamType == 0 || glbExamType ==500) {
				CheckBox cbBookmark = FindViewById<CheckBox> (Resource.Id.cbBookmark);
				chk = cbBookmark.Checked;
				int bkmark = GetBookMark (qid);
				int maxbk;
				// Max over an empty table returns NULL, so the max lookup runs only when the table
				// already holds bookmarks.
				if (GetTotQuesBookmarked () == 0) {
					maxbk = 1;
				} else {
					maxbk = GetMaxSrNoBookMark () + 1;
				}
			
				if (chk == true) {
					if (bkmark == 0) {
						InsertBookMarkTable (qid, maxbk);
					}
				} else {
					if (bkmark != 0) {
						int srch = GetIndexBookMark (qid);
						DeleteBookMarkTable (qid);
						ArrangebookMarkTable (srch);
					}
				}
			} else {
				CheckBox cbBookmark = FindViewById<CheckBox> (Resource.Id.cbBookmark);
				chk = cbBookmark.Checked;
				int bkmark = GetBookMarkExam (qid);
				int maxbk;
				if (GetTotQuesBookmarkedExam () == 0) {
					maxbk = 1;
				} else {
					maxbk = GetMaxSrNoBookMarkExam () + 1;
				}
				if (chk == true) {
					if (bkmark == 0) {
						InsertBookMarkExamTable (qid, maxbk);
					}
				} else {
					if (bkmark != 0) {
						int srch = GetIndexBookMarkExam (qid);
						DeleteBookMarkExamTable (qid);
						ArrangebookMarkExamTable (srch);
					}
				}
			}
		}
		
				
		/// <summary>
		/// Clears every QuestIds.Bookmarked flag, then sets it for SrNo 1..count from the table
		/// matching the exam kind; this relies on updatebookmark keeping SrNo free of gaps.
		/// </summary>
		public void UpdateBookMarkInQuesId ()
		{
			int bkMarktotal;
			if (glbExamType == 0 || glbExamType ==500) {
				bkMarktotal = GetTotQuesBookmarked ();
				UpdateQuestidsForBookMark ();
				for (int i = 1; i <= bkMarktotal; i++) {
					SetQuesBookMark (GetQidBookmark (i));
				}
			} else {
				bkMarktotal = GetTotQuesBookmarkedExam ();
				UpdateQuestidsForBookMark ();
				for (int i = 1; i <= bkMarktotal; i++) {
					SetQuesBookMark (GetQidBookmarkExam (i));
				}
			}
		}	
		
	
		/// <summary>
		/// Same rebuild as UpdateBookMarkInQuesId, but into Questions.bkmark from BookMark, which
		/// persists the study bookmarks past this session.
		/// </summary>
		public void UpdateBookMarkInQues ()
		{
			int bkMarktotal = GetTotQuesBookmarked ();
			UpdateQuestionsForBookMark ();
			for (int i = 1; i <= bkMarktotal; i++) {
				SetQuestionsBookMark (GetQidBookmark (i));
			}
		}	
	
	
		/// <summary>
		/// Writes the Incorrect flag for "S" and "M" questions only; drag questions keep the "1"
		/// given by populateQuesIDNew.
		/// </summary>
		public void updateincorrect ()
		{
			
			// An unanswered single-choice question counts as incorrect; otherwise the stored
			// option must equal the Answers row marked correct.
			if (qType.Trim () == "S") {
				string corans = GetCorAnsS (qid);			
				RecAnsSel = CheckIfAnsRecPresent (qid);
				if (RecAnsSel == 1) {					
					rdoSelected = GetSelAnsFromDBS (qid);
					if (rdoSelected == int.Parse (corans)) {
						RemoveInCorrectFlag (qid);	
					} else {
						SetIncorrectFlag (qid);
					}
				} else {
					SetIncorrectFlag (qid);
				}
			}
			// Builds a 0/1 vector of the correct options and compares it with ckSelected slot by
			// slot. For example, with 4 options and correct answers 1 and 3 the vector is
			// [1,0,1,0]; a selection of [1,0,1,1] matches 3 of 4 slots, so the question is flagged
			// incorrect.
			if (qType.Trim () == "M") {
				List<string> lstCorAns = GetCorAnsM (qid);
				// ckSelected must hold at least OptionsNum slots here; GenerateChekBox sizes it
				// for "M" questions.
				int[] corAns = new int[OptionsNum];
				for (int i = 0; i < OptionsNum; i++) {
					corAns [i] = 0;
				}	
				foreach (string sUserAns in lstCorAns) {
					int ichk = int.Parse (sUserAns);
					corAns [ichk - 1] = 1;    //Set 1 in the correct answer positions
				}	
				int len = 0;
				for (int i = 0; i < OptionsNum; i++) {
					
					if (corAns [i] == ckSelected [i]) {
						len++;				
					}
				}
				if (len == OptionsNum) {
					RemoveInCorrectFlag (qid);	
				} else {
					SetIncorrectFlag (qid);
				}
			}
		}
		
		/// <summary>
		/// "S" questions rely on quesAttempted and "M" questions on whether any ckSelected slot is
		/// 1; "DT1" leaves the flag as it was.
		/// </summary>
		public void updateattemptedQues ()
		{
			if (qType.Trim () == "S") {
				//If no answered given
				if (quesAttempted != 1) {
					ResetAttempted (qid);
				} else {
					
					UpdateAttempted (qid);	
				}
			}
			if (qType.Trim () == "M") {
				int len = 0;
				for (int i = 0; i < OptionsNum; i++) {
					if (ckSelected [i] == 1) {
						len++;					
					}
				}
				if (len > 0) {
					UpdateAttempted (qid);
				} else {
					ResetAttempted (qid);
				}
				len = 0;    //Reset length to zero
			}
			
			// A drag question counts as attempted once at least one visible item has a selection;
			// for example, 4 items with 4 still unselected reset the flag, while 3 unselected set
			// it.
			if (qType.Trim () == "DT2") {
				int attemptedvalue = CheckIfDragAttempted (qid);	//Counts drag items not yet answered
				int OptionsNum = GetDargQuesOptionsNum (qid);
				if (attemptedvalue == OptionsNum) {
					ResetAttempted (qid);
				} else {
					UpdateAttempted (qid);
				}
			}
		}	
		
		/// <summary>
		/// Loads the type, the exhibit and the option count, sets the notes colour and the bookmark
		/// box, and draws the question and its answers. It ends by writing the attempted and
		/// incorrect flags, so QuestIds reflects the stored answers of the newly shown question.
		/// </summary>
		private void populateExamScreen (int qid)
		{					
			CheckBox cbBookmark = FindViewById<CheckBox> (Resource.Id.cbBookmark);
			// This allocation uses the option count of the previously shown question, because
			// OptionsNum is refreshed three lines later; GenerateChekBox allocates again for "M"
			// questions.
			ckSelected = new int[OptionsNum];			
			qType = GetQuestonType (qid);	
			qImage = GetImage (qid);						
			OptionsNum = GetOptionNum (qid);
			int notes = CheckForNotes (qid);
			int bkmark;
			cmdNotestemp = FindViewById<Button> (Resource.Id.cmdNotes);
			if (notes != 0) {
				cmdNotestemp.SetTextColor (Android.Graphics.Color.Green);
			} else {
				cmdNotestemp.SetTextColor (Android.Graphics.Color.Black);
			}
			TextView txtQid = FindViewById<TextView> (Resource.Id.txtQid);
			txtQid.SetTextSize (ComplexUnitType.Sp, pix);
			txtQid.Text = "Question ID: " + qid.ToString ();
			TextView txtQcount = FindViewById<TextView> (Resource.Id.txtQcount);
			txtQcount.SetTextSize (ComplexUnitType.Sp, pix);		
			txtQcount.Text = "Serial No: " + serialnumber + " of " + totQues;
			// No handler is attached to the bookmark box, so setting Checked here only shows the
			// stored state; the table changes later, in updatebookmark.
			if (glbExamType == 0 || glbExamType == 500) {
				bkmark = GetBookMark (qid);
			} else {
				bkmark = GetBookMarkExam (qid);	
			}
			if (bkmark != 0) {
				cbBookmark.Checked = true;
			} else {
				cbBookmark.Checked = false;
			}
			GenerateQues (qImage, qid);
			if (qType.Trim () == "S") {
				GenerateRadioBtn (OptionsNum, qid);
				if (glbExamType == 0 || glbExamType ==500) {
					FindViewById<Button> (Resource.Id.cmdShowAns).Enabled = true;
					FindViewById<Button> (Resource.Id.cmdReset).Enabled = true;
				} else {
					FindViewById<Button> (Resource.Id.cmdShowAns).Enabled = false;
					FindViewById<Button> (Resource.Id.cmdReset).Enabled = true;
				}
			}
			if (qType.Trim () == "M") {
				GenerateChekBox (OptionsNum, qid);
				if (glbExamType == 0 || glbExamType ==500) {
					FindViewById<Button> (Resource.Id.cmdShowAns).Enabled = true;
					FindViewById<Button> (Resource.Id.cmdReset).Enabled = true;
				} else {
					FindViewById<Button> (Resource.Id.cmdShowAns).Enabled = false;
					FindViewById<Button> (Resource.Id.cmdReset).Enabled = true;
				}
			}
			// Drag types show no answer widgets here; their answers are handled by the drag screen
			// reached through the exhibit button.
			if (qType.Trim () == "DT1") {
				clearAnswerOptions ();
				FindViewById<Button> (Resource.Id.cmdShowAns).Enabled = false;
				FindViewById<Button> (Resource.Id.cmdReset).Enabled = false;
			}
			if (qType.Trim () == "DT2") {
				clearAnswerOptions ();
				FindViewById<Button> (Resource.Id.cmdShowAns).Enabled = false;
				FindViewById<Button> (Resource.Id.cmdReset).Enabled = false;
			}
			updateattemptedQues ();
			updateincorrect ();
		}
	
		/// <summary>
		/// Assigns a random permutation of 1..total to AnsRand of the rows with AnsSrno 1..total,
		/// redrawing whenever a value is already taken. For example, with total 3 the draws 2, 2,
		/// 3, 1 give rows 1→2, 2→3, 3→1. The process depends on every AnsRand having been zeroed
		/// first.
		/// </summary>
		void RandomizeQuestions (int total, int qid)
		{
			int x = 1;
			while (x <= total) {
				Random objrnd = new Random ();
				int randnum = objrnd.Next (1, total + 1);
				int iexist = CheckDragDropQues (randnum, qid);	
				//If not exist store random num in DragNDrop table
				if (iexist == 0) {
					updateDargNDrop (randnum, qid, x);
					x = x + 1;
				}
			}			
		}
	
		/// <summary>
		/// Removes the answer widgets of the previous question.
		/// </summary>
		private void clearAnswerOptions ()
		{
			LinearLayout cltAnswers = FindViewById<LinearLayout> (Resource.Id.cltAnswers);
			cltAnswers.RemoveAllViews ();
		}
		
		private void GenerateQues (string qImage, int qid)
		{
			LinearLayout cltQuestion = FindViewById<LinearLayout> (Resource.Id.cltQuestion);
			cltQuestion.RemoveAllViews ();
			TextView txtNewQues = new TextView (this);
			txtNewQues.Text = GetQuestions (qid);
			txtNewQues.SetTextSize (ComplexUnitType.Sp, pix);
			// The exhibit button is enabled when the question has an image, or when it is a DT2
			// question, in which case it is relabelled "Drag & Drop"; otherwise it is disabled.
			if (qImage.Trim () == "NA") {
				//If QuestTye DT2 then enable Dragndropbutton
				if (qType.Trim () == "DT2") {
					Button cmdExihibit = FindViewById<Button> (Resource.Id.cmdExihibit);
					cmdExihibit.Enabled = true;
					cmdExihibit.Text = "Drag & Drop"; 
					cltQuestion.AddView (txtNewQues);
				} else {
					Button cmdExihibit = FindViewById<Button> (Resource.Id.cmdExihibit);
					cmdExihibit.Enabled = false;
					cmdExihibit.Text = "Exhibit"; 
					cltQuestion.AddView (txtNewQues);
				}
			} else {
				Button cmdExihibit = FindViewById<Button> (Resource.Id.cmdExihibit);
				cmdExihibit.Text = "Exhibit"; 
				cmdExihibit.Enabled = true;
				cltQuestion.AddView (txtNewQues);
			}
			
		} 
		
		
		/// <summary>
		/// Rebuilds the radio group from Answers.[Index] 1..num and restores any stored answer,
		/// setting quesAttempted to match.
		/// </summary>
		private void GenerateRadioBtn (int num, int qid)
		{
			RecAnsSel = CheckIfAnsRecPresent (qid);
			if (RecAnsSel == 0) {	//No Answer Selected			
				LinearLayout cltAnswers = FindViewById<LinearLayout> (Resource.Id.cltAnswers);
				cltAnswers.RemoveAllViews ();
				RadioButton[] rdobtns = new RadioButton[num];
				RadioGroup rdogrp = new RadioGroup (this);
				for (int i = 0; i < num; i++) {	
					rdobtns [i] = new RadioButton (this);
					rdobtns [i].Text = GetAnswers (i + 1, qid);
					// The view id equals the 0-based option position, so RadioAnswer_CheckedChange
					// adds one to get the Answers Index, and cmdShowAns_Click finds option n under
					// id n-1.
					rdobtns [i].Id = i;
					rdobtns [i].SetTextSize (ComplexUnitType.Sp, pix);
					rdogrp.AddView (rdobtns [i]);
				}
				quesAttempted = 0;
				rdogrp.CheckedChange += RadioAnswer_CheckedChange;			
				cltAnswers.AddView (rdogrp);
			} else {	//Ans selected - show the selected ans
				rdoSelected = GetSelAnsFromDBS (qid);
				LinearLayout cltAnswers = FindViewById<LinearLayout> (Resource.Id.cltAnswers);
				cltAnswers.RemoveAllViews ();
				RadioButton[] rdobtns = new RadioButton[num];
				RadioGroup rdogrp = new RadioGroup (this);
				for (int i = 0; i < num; i++) {	
					rdobtns [i] = new RadioButton (this);
					rdobtns [i].Text = GetAnswers (i + 1, qid);
					rdobtns [i].Id = i;
					rdobtns [i].SetTextSize (ComplexUnitType.Sp, pix);
					rdogrp.AddView (rdobtns [i]);
				}
				// The stored answer is checked before the handler is attached on the next lines,
				// so restoring it does not write to AnsSelected again.
				rdobtns [rdoSelected - 1].Checked = true;
				quesAttempted = 1;
				rdogrp.CheckedChange += RadioAnswer_CheckedChange;			
				cltAnswers.AddView (rdogrp);				
			}		
		}	
		/// <summary>
		/// Keeps one AnsSelected row per single-choice question: it inserts one on the first pick
		/// and updates it afterwards.
		/// </summary>
		private void RadioAnswer_CheckedChange (object sender, RadioGroup.CheckedChangeEventArgs e)
		{
			int selected = e.CheckedId + 1;	
			rdoSelected = selected;
			quesAttempted = 1;
			RecAnsSel = CheckIfAnsRecPresent (qid);
			if (RecAnsSel == 0) {
				populateAnsSel (qid, rdoSelected);
			} else {
				UpdateAnsSel (rdoSelected, qid);
			}
		}
	
		/// <summary>
		/// Rebuilds the checkboxes with a fresh, zeroed ckSelected and restores the stored
		/// selections.
		/// </summary>
		private void GenerateChekBox (int num, int qid)
		{
			RecAnsSel = CheckIfAnsRecPresent (qid);
			if (RecAnsSel == 0) {
				LinearLayout cltAnswers = FindViewById<LinearLayout> (Resource.Id.cltAnswers);
				cltAnswers.RemoveAllViews ();
				CheckBox[] chkbtns = new CheckBox[num];
				ckSelected = new int[num];
				for (int i = 0; i < num; i++) {	
					ckSelected [i] = 0;
					chkbtns [i] = new CheckBox (this);
					chkbtns [i].Text = GetAnswers (i + 1, qid);
					chkbtns [i].Id = i;                             //Id means ArrayCount in the existing chkbox array
					chkbtns [i].Tag = i.ToString ();              //Tag means ckbox index in the options array  
					chkbtns [i].SetTextSize (ComplexUnitType.Sp, pix);				
					chkbtns [i].CheckedChange += MainActivity_CheckedChange;
					cltAnswers.AddView (chkbtns [i]);
				}
			} else {
				List<string> lstansSel = GetSelAnsFromDBM (qid);		
				LinearLayout cltAnswers = FindViewById<LinearLayout> (Resource.Id.cltAnswers);
				cltAnswers.RemoveAllViews ();				
				CheckBox[] chkbtns = new CheckBox[num];
				ckSelected = new int[num];
				for (int i = 0; i < num; i++) {	
					chkbtns [i] = new CheckBox (this);
					chkbtns [i].Text = GetAnswers (i + 1, qid);
					chkbtns [i].Id = i;
					chkbtns [i].Tag = i.ToString ();
					chkbtns [i].SetTextSize (ComplexUnitType.Sp, pix);
					chkbtns [i].CheckedChange += MainActivity_CheckedChange;
					cltAnswers.AddView (chkbtns [i]);
				}
				// The handlers are attached before these boxes are checked, so each restore runs
				// MainActivity_CheckedChange, which is what refills ckSelected from the stored
				// answers.
				foreach (string sUserAns in lstansSel) {
					int chkans = int.Parse (sUserAns);	
					CheckBox chkT = FindViewById<CheckBox> (chkans - 1);
					chkT.Checked = true;
				}
			}			
		}

		/// <summary>
		/// Checking a box stores its 1-based option in AnsSelected and sets its slot; unchecking
		/// deletes that option's rows and clears the slot.
		/// </summary>
		void MainActivity_CheckedChange (object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			Boolean val = e.IsChecked;
			int chkid = (sender as CheckBox).Id;
			if (val == true) {
				populateAnsSelM (qid, chkid + 1);
				ckSelected [chkid] = 1;				
			} else if (val == false) {
				UpdateAnsChk (qid, chkid + 1);
				ckSelected [chkid] = 0;
			}	
		}

		#region Public static Functions for MainActivity
		
		/// <summary>
		/// Returns 0 when no row has that Index, because a null scalar converts to 0.
		/// </summary>
		public static int GetQidIndex (int qindex)
		{
			int qid = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT QId FROM QuestIds WHERE [Index]=@qindex";	
				command.Parameters.Add (new SqliteParameter ("@qindex", qindex));
				qid = Convert.ToInt32 (command.ExecuteScalar ());
			}			
			return qid;
		}

		/// <summary>
		/// Returns the number of Activation rows whose Activated equals 1.
		/// </summary>
		public static int GetActField ()
		{	// function checks if its active or inactive
			int actField = 1;
			int isActive = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM Activation WHERE Activated=@i";	
				command.Parameters.Add (new SqliteParameter ("@i", actField));
				isActive = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return isActive;
		} 
		
		
		public static void DeleteQuestId ()
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "DELETE FROM QuestIds";
					
				command.ExecuteNonQuery();
			}
		}
		
		
		public static void DeleteAnsSelected ()
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "DELETE FROM AnsSelected";
					
				command.ExecuteNonQuery();
			}
		}

		public static void DeleteUserNotes ()
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "DELETE FROM User_Notes";				
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Resets every DragNDrop row at once (AnsRand and AnsSel to 0, AnsCor to 1), which lets
		/// the later checks treat AnsRand 0 as unshuffled and AnsSel 0 as unanswered.
		/// </summary>
		public static void DeleteDragNDropRand ()
		{
			int reset = 0;
			int tempset = 1;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "UPDATE DragNDrop SET AnsRand=@reset, AnsSel=@reset, AnsCor=@tempset";
					
				command.Parameters.Add (new SqliteParameter ("@reset", reset));
				command.Parameters.Add (new SqliteParameter ("@tempset", tempset));
				command.ExecuteNonQuery();
			}
		}
		
		
		/// <summary>
		/// Reads ExamName from the Adminconfig row whose Index is "1".
		/// </summary>
		public static string GetExamName ()
		{
			string ExamName = "";
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT ExamName FROM Adminconfig WHERE [Index]=@qid";	
				command.Parameters.Add (new SqliteParameter ("@qid", "1"));
				using (SqliteDataReader reader = command.ExecuteReader ()) {
					reader.Read ();
					ExamName = reader ["ExamName"].ToString ();
				}
			}
			return ExamName;
		}	
		
		public static int GetCatId (int tempqid)
		{
			int catid = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT CatInd FROM Questions WHERE QId=@tempqid";	
				command.Parameters.Add (new SqliteParameter ("@tempqid", tempqid));
				catid = Convert.ToInt32 (command.ExecuteScalar ());
			}	
			return catid;
		}	
		
		
		public static string GetQuestonType (int qid)
		{
			string qType = "";
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT QType FROM Questions WHERE QId=@qid";	
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				using (SqliteDataReader reader = command.ExecuteReader ()) {
					reader.Read ();
					qType = reader ["QType"].ToString ();
				}
			}
			return qType;
		}	
		
		
		/// <summary>
		/// Counts only the rows with Quesctlvisible = 1; this count is the item total used for
		/// shuffling and attempt checks.
		/// </summary>
		public static int GetDargQuesOptionsNum (int qid)
		{
			int qsetValue = 1;
			int optionsNum = 0;		
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM DragNDrop WHERE Qid=@qid AND Quesctlvisible=@i";	
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.Parameters.Add (new SqliteParameter ("@i", qsetValue));
				optionsNum = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return optionsNum;
		} 
		
		
		/// <summary>
		/// A nonzero result means visible items of this question still have AnsRand 0 and so need
		/// shuffling.
		/// </summary>
		public static int CheckDragDropQuesRand (int qid)
		{
			int iexist = 0;
			int reset = 0;
			int tempset = 1;		
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM DragNDrop WHERE QId=@tempqid AND AnsRand=@reset AND Quesctlvisible=@tempset";	
				command.Parameters.Add (new SqliteParameter ("@tempqid", qid));
				command.Parameters.Add (new SqliteParameter ("@reset", reset));
				command.Parameters.Add (new SqliteParameter ("@tempset", tempset));
				iexist = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return iexist;
		}
		
		/// <summary>
		/// Each row starts with Attempted "0" and Incorrect "1", so an untouched question counts as
		/// unanswered and incorrect until the flag updates run.
		/// </summary>
		public static void populateQuesIDNew (int srno, int startpointer, int catid, int bkmark)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "INSERT INTO QuestIds ([Index],QId,DiffLvl,Attempted,Bookmarked,Incorrect,CatId) VALUES (@i,@qid,@dlvl,@atm,@bkmark,@Incor,@catid)";	
				command.Parameters.Add (new SqliteParameter ("@i", srno));
				command.Parameters.Add (new SqliteParameter ("@qid", startpointer));
				command.Parameters.Add (new SqliteParameter ("@dlvl", "NA"));
				command.Parameters.Add (new SqliteParameter ("@atm", "0"));
				command.Parameters.Add (new SqliteParameter ("@bkmark", bkmark));		
				command.Parameters.Add (new SqliteParameter ("@Incor", "1"));
				command.Parameters.Add (new SqliteParameter ("@catid", catid));			
				command.ExecuteNonQuery ();
			}	
		}	
		
		/// <summary>
		/// Counts every row of Questions; the bookmarked scan and the kind 2 draw treat it as the
		/// highest QId.
		/// </summary>
		public static int GetTotQues ()
		{
			int total = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM Questions";	
				total = Convert.ToInt32 (command.ExecuteScalar ());
			}	
			return total;
		}

		/// <summary>
		/// Counts QuestIds rows holding this QId; the random fill uses it to reject duplicates.
		/// </summary>
		public static int CheckQidInQuestId (int qid)
		{
			int iexist = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM QuestIds WHERE QId=@tempqid";	
				command.Parameters.Add (new SqliteParameter ("@tempqid", qid));
				iexist = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return iexist;
		}
		
		
		/// <summary>
		/// Deletes every stored selection for the question.
		/// </summary>
		public static void ResetAnsSel (int qid)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "DELETE FROM AnsSelected WHERE QId=@qid";

				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.ExecuteNonQuery ();
			}	
		}		
			
		/// <summary>
		/// Deletes only the rows for one option of a multi-select question.
		/// </summary>
		public static void ResetAnsSelchk (int qid, int ckid)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "DELETE FROM AnsSelected WHERE QId=@qid AND Answer=@ckid";				
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.Parameters.Add (new SqliteParameter ("@ckid", ckid));
				command.ExecuteNonQuery ();
			}
		}		
	
		/// <summary>
		/// Returns, as text, the Index of the first Answers row marked correct; callers parse it as
		/// an int.
		/// </summary>
		public static string GetCorAnsS (int qid)
		{
			string corAns = "";
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT [Index] FROM Answers WHERE CorrectAns='1' AND QId=@qid";	
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				using (SqliteDataReader reader = command.ExecuteReader ()) {
					reader.Read ();
					corAns = reader ["Index"].ToString ();
				}
			}
			return corAns;
		}	
		
		/// <summary>
		/// Counts the stored selections of a question; for multi-select questions this can exceed
		/// 1.
		/// </summary>
		public static int CheckIfAnsRecPresent (int qid)
		{
			int ansrec = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM AnsSelected WHERE QId=@qid";	
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				ansrec = Convert.ToInt32 (command.ExecuteScalar ());
			}	
			return ansrec;
		}
	
		/// <summary>
		/// Used for the first single-choice answer; later changes go through UpdateAnsSel.
		/// </summary>
		public static void populateAnsSel (int qid, int rdosel)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "INSERT INTO AnsSelected (QId,Answer) VALUES (@qid,@rdosel)";	
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.Parameters.Add (new SqliteParameter ("@rdosel", rdosel));
				command.ExecuteNonQuery ();
			}	
		}
		/// <summary>
		/// Rewrites every stored row of the question with the new option.
		/// </summary>
		public static void UpdateAnsSel (int rdosel, int qid)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "UPDATE AnsSelected SET Answer=@rdosel WHERE QId=@qid";
								
				command.Parameters.Add (new SqliteParameter ("@rdosel", rdosel));
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.ExecuteNonQuery ();
			}	
		}		
		
		/// <summary>
		/// Returns the Indexes of every correct Answers row, in the order the reader returns them.
		/// </summary>
		public static List<string> GetCorAnsM (int qid)
		{	
			List<string> corAns = new List<string> ();
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT [Index] FROM Answers WHERE CorrectAns='1' AND QId=@qid";	
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				using (SqliteDataReader reader = command.ExecuteReader ()) {
					while (reader.Read()) {
						corAns.Add (reader ["Index"].ToString ());					
					}
				}
			}
			return corAns;
		}		
	
		/// <summary>
		/// Inserts one row per checked option.
		/// </summary>
		public static void populateAnsSelM (int qid, int ckSel)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "INSERT INTO AnsSelected (QId,Answer) VALUES (@qid,@cksel)";	
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.Parameters.Add (new SqliteParameter ("@cksel", ckSel));
				command.ExecuteNonQuery ();
			}
		}
		
		/// <summary>
		/// Incorrect is stored as text: "0" here and "1" in SetIncorrectFlag; the filter queries
		/// compare it against these same values.
		/// </summary>
		public static void RemoveInCorrectFlag (int qid)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "UPDATE QuestIds SET Incorrect=@setvalue WHERE QId=@qid";
						
				command.Parameters.Add (new SqliteParameter ("@setvalue", "0"));
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.ExecuteNonQuery ();
			}	
		}	
	
		public static void SetIncorrectFlag (int qid)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "UPDATE QuestIds SET Incorrect=@setvalue WHERE QId=@qid";
						
				command.Parameters.Add (new SqliteParameter ("@setvalue", "1"));
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.ExecuteNonQuery ();
			}	
		}		
	
		/// <summary>
		/// Attempted is stored as "1" or "0"; the unanswered filters look for "0".
		/// </summary>
		public static void UpdateAttempted (int qid)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "UPDATE QuestIds SET Attempted='1' WHERE QId=@qid";
						
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.ExecuteNonQuery ();
			}	
		}

		public static void ResetAttempted (int qid)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "UPDATE QuestIds SET Attempted='0' WHERE QId=@qid";
						
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.ExecuteNonQuery ();
			}	
		}
	
		/// <summary>
		/// Returns how many visible drag items have AnsSel 0, that is, items still unanswered.
		/// </summary>
		public static int CheckIfDragAttempted (int qid)
		{
			int attemptedvalue = 0;
			int populate = 0;
			int tempset = 1;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM DragNDrop WHERE QId=@tempqid AND AnsSel=@reset AND Quesctlvisible=@tempset";	
				command.Parameters.Add (new SqliteParameter ("@tempqid", qid));
				command.Parameters.Add (new SqliteParameter ("@reset", populate));
				command.Parameters.Add (new SqliteParameter ("@tempset", tempset));

				attemptedvalue = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return attemptedvalue;
		}
	
		public static string GetImage (int qid)
		{
			string qImage = "";
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT ExhibitPath FROM Questions WHERE QId=@qid";	
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				using (SqliteDataReader reader = command.ExecuteReader ()) {
					reader.Read ();
					qImage = reader ["ExhibitPath"].ToString ();
				}
			}
			return qImage;
		}	
		
		/// <summary>
		/// Counts every Answers row of the question; answer options are then read by Index
		/// 1..count.
		/// </summary>
		public static int GetOptionNum (int qid)
		{
			int OptionsNum = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM Answers WHERE QId=@qid";	
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				OptionsNum = Convert.ToInt32 (command.ExecuteScalar ());
			}	
			return OptionsNum;
		}
	
		/// <summary>
		/// Checks whether any row of the question already holds this AnsRand value.
		/// </summary>
		public static int CheckDragDropQues (int randnum, int qid)
		{
			int iexist = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM DragNDrop WHERE QId=@tempqid AND AnsRand=@randnum";	
				command.Parameters.Add (new SqliteParameter ("@tempqid", qid));
				command.Parameters.Add (new SqliteParameter ("@randnum", randnum));
				iexist = Convert.ToInt32 (command.ExecuteScalar ());
			}	
			return iexist;			
		}
		/// <summary>
		/// Rows are addressed by AnsSrno, so position i receives the drawn value.
		/// </summary>
		public static void updateDargNDrop (int randnum, int qid, int i)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "UPDATE DragNDrop SET AnsRand=@randnum WHERE AnsSrno=@i AND Qid=@qid";		
				command.Parameters.Add (new SqliteParameter ("@randnum", randnum));
				command.Parameters.Add (new SqliteParameter ("@i", i));
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.ExecuteNonQuery ();
			}	
		}
	
		public static string GetQuestions (int qid)
		{
			string qName = "";
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT QName FROM Questions WHERE QId=@qid";	
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				using (SqliteDataReader reader = command.ExecuteReader ()) {
					reader.Read ();
					qName = reader ["QName"].ToString ();
				}
			}
			return qName;			
		}
	
		/// <summary>
		/// Reads the text of option i of the question from Answers.
		/// </summary>
		public static string GetAnswers (int i, int qid)
		{
			string Answer = "";
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT Answer FROM Answers WHERE [Index]=@i AND QId=@qid";	
				command.Parameters.Add (new SqliteParameter ("@i", i));
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				using (SqliteDataReader reader = command.ExecuteReader ()) {
					reader.Read ();
					Answer = reader ["Answer"].ToString ();
				}
			}			
			return Answer;			
		}	
	
		/// <summary>
		/// Reads only the first stored row, which suits single-choice questions with one row.
		/// </summary>
		public static int GetSelAnsFromDBS (int qid)
		{
			int selAns = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT Answer FROM AnsSelected WHERE QId=@qid";	
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				using (SqliteDataReader reader = command.ExecuteReader ()) {
					reader.Read ();
					selAns = int.Parse (reader ["Answer"].ToString ());				
				}
			}			
			return selAns;			
		}
		/// <summary>
		/// Returns every stored option of the question as text.
		/// </summary>
		public static List<string> GetSelAnsFromDBM (int qid)
		{
			List<string> selAns = new List<string> ();
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT Answer FROM AnsSelected WHERE QId=@qid";	
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				using (SqliteDataReader reader = command.ExecuteReader ()) {
					while (reader.Read()) {
						selAns.Add (reader ["Answer"].ToString ());				
					}
				}
			}			
			return selAns;			
		}
	
		/// <summary>
		/// Deletes the rows for the unchecked option.
		/// </summary>
		public static void UpdateAnsChk (int qid, int ckid)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "DELETE FROM AnsSelected WHERE Answer=@ckid AND QId=@qid";
				command.Parameters.Add (new SqliteParameter ("@ckid", ckid));
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.ExecuteNonQuery ();
			}	
		}	

		/// <summary>
		/// A nonzero count colours the notes button green.
		/// </summary>
		public static int CheckForNotes(int qid){
			int notes = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM User_Notes WHERE QId=@qid";	
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				notes = Convert.ToInt32 (command.ExecuteScalar ());
			}	
			return notes;			
		}

		/// <summary>
		/// Counts the BookMark rows with Deleted 0.
		/// </summary>
		public static int GetTotQuesBookmarked ()
		{
			int total = 0;
			int zero = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM BookMark Where Deleted=@bk";	
				command.Parameters.Add (new SqliteParameter ("@bk", zero));
				total = Convert.ToInt32 (command.ExecuteScalar ());
			}	
			return total;
		}	
		
		public static int GetTotQuesBookmarkedExam ()
		{
			int total = 0;
			int zero = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM BookMarkExam Where Deleted=@bk";	
				command.Parameters.Add (new SqliteParameter ("@bk", zero));
				total = Convert.ToInt32 (command.ExecuteScalar ());
			}	
			return total;
		}		
		
		/// <summary>
		/// Returns the lowest bookmarked Index in QuestIds, the start of the bookmark filter.
		/// </summary>
		public static int GetMinIndexBk ()
		{
			int minval = 0;
			int one = 1;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT Min([Index]) FROM QuestIds WHERE Bookmarked=@bk";					
				command.Parameters.Add (new SqliteParameter ("@bk", one));
				minval = Convert.ToInt32 (command.ExecuteScalar ());
			}
			
			return minval;
		}	

		/// <summary>
		/// Returns the lowest QId whose Questions.bkmark is 1.
		/// </summary>
		public static int GetMinQidBkQues ()
		{
			int minval = 0;
			int one = 1;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT Min(QId) FROM Questions WHERE bkmark=@bk";					
				command.Parameters.Add (new SqliteParameter ("@bk", one));
				minval = Convert.ToInt32 (command.ExecuteScalar ());
			}
			
			return minval;
		}	
		
		/// <summary>
		/// Counts the QuestIds rows with Attempted 0.
		/// </summary>
		public static int GetTotQuesUnAns ()
		{
			int total = 0;
			int zero = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM QuestIds Where Attempted=@bk";	
				command.Parameters.Add (new SqliteParameter ("@bk", zero));
				total = Convert.ToInt32 (command.ExecuteScalar ());
			}	
			return total;
		}	
		
		/// <summary>
		/// Returns the lowest unattempted QId, not the lowest Index.
		/// </summary>
		public static int GetMinQidUAns ()
		{
			int minval = 0;
			int zero = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT Min(QId) FROM QuestIds WHERE Attempted=@bk";					
				command.Parameters.Add (new SqliteParameter ("@bk", zero));
				minval = Convert.ToInt32 (command.ExecuteScalar ());
			}
			
			return minval;
		}	
	
	
		/// <summary>
		/// Counts all QuestIds rows, the number of questions in the session.
		/// </summary>
		public static int GetQuestIdRecCount ()
		{
			int total = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM QuestIds";	
				total = Convert.ToInt32 (command.ExecuteScalar ());
			}	
			return total;
		}		
		
		/// <summary>
		/// Returns the lowest unattempted Index, which the caller maps to a QId.
		/// </summary>
		public static int GetMinIndexUAnsExamMode ()
		{
			int minval = 0;
			int zero = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT Min([Index]) FROM QuestIds WHERE Attempted=@bk";					
				command.Parameters.Add (new SqliteParameter ("@bk", zero));
				minval = Convert.ToInt32 (command.ExecuteScalar ());
			}
			
			return minval;
		}	
		
		/// <summary>
		/// Counts the QuestIds rows flagged incorrect.
		/// </summary>
		public static int GetTotQuesIncorr ()
		{
			int total = 0;
			int one = 1;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM QuestIds Where Incorrect=@bk";	
				command.Parameters.Add (new SqliteParameter ("@bk", one));
				total = Convert.ToInt32 (command.ExecuteScalar ());
			}	
			return total;
		}	
		
		/// <summary>
		/// ExecuteScalar keeps the first row, so the ORDER BY makes this the earliest incorrect
		/// question by Index.
		/// </summary>
		public static int GetMinQidIncorr ()
		{
			int minval = 0;
			int one = 1;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT QId FROM QuestIds WHERE Incorrect=@bk ORDER BY [Index]";					
				command.Parameters.Add (new SqliteParameter ("@bk", one));
				minval = Convert.ToInt32 (command.ExecuteScalar ());
			}
			
			return minval;
		}	

		/// <summary>
		/// Orders by QId DESC, so the first row is the bookmarked question with the highest QId
		/// before this Index.
		/// </summary>
		public static int GetPrevBkQid (int qindex)
		{
			int qid = 0;
			string bk = "1";
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT QId FROM QuestIds WHERE [Index]<@qindex AND Bookmarked=@i ORDER BY QId DESC";	
				command.Parameters.Add (new SqliteParameter ("@qindex", qindex));
				command.Parameters.Add (new SqliteParameter ("@i", bk));
				qid = Convert.ToInt32 (command.ExecuteScalar ());
			}			
			return qid;
		}

		/// <summary>
		/// Orders by Index DESC, so the first row is the nearest earlier bookmarked question in
		/// session order.
		/// </summary>
		public static int GetPrevBkQidExam (int qindex)
		{
			int qid = 0;
			string bk = "1";
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT QId FROM QuestIds WHERE [Index]<@qindex AND Bookmarked=@i ORDER BY [Index] DESC";	
				command.Parameters.Add (new SqliteParameter ("@qindex", qindex));
				command.Parameters.Add (new SqliteParameter ("@i", bk));
				qid = Convert.ToInt32 (command.ExecuteScalar ());
			}			
			return qid;
		}

		/// <summary>
		/// Maps a QId back to its Index; it returns 0 when the QId is not in QuestIds.
		/// </summary>
		public static int GetIndex (int qid1)
		{
			int qindex = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT [Index] FROM QuestIds WHERE QId=@qindex";				
				command.Parameters.Add (new SqliteParameter ("@qindex", qid1));
				qindex = Convert.ToInt32 (command.ExecuteScalar ());
			}			
			return qindex;
		}
		
		
		/// <summary>
		/// Same QId-ordered lookup as GetPrevBkQid, for unattempted rows.
		/// </summary>
		public static int GetPrevUnansQid (int qindex)
		{
			int qid = 0;
			string unans = "0";
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT QId FROM QuestIds WHERE [Index]<@qindex AND Attempted=@i ORDER BY QId DESC";	
				command.Parameters.Add (new SqliteParameter ("@qindex", qindex));
				command.Parameters.Add (new SqliteParameter ("@i", unans));
				qid = Convert.ToInt32 (command.ExecuteScalar ());
			}			
			return qid;
		}	

		public static int GetPrevUnansQidExam (int qindex)
		{
			int qid = 0;
			string unans = "0";
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT QId FROM QuestIds WHERE [Index]<@qindex AND Attempted=@i ORDER BY [Index] DESC";	
				command.Parameters.Add (new SqliteParameter ("@qindex", qindex));
				command.Parameters.Add (new SqliteParameter ("@i", unans));
				qid = Convert.ToInt32 (command.ExecuteScalar ());
			}			
			return qid;
		}	


		/// <summary>
		/// Finds the nearest earlier incorrect question in Index order.
		/// </summary>
		public static int GetPrevIncorrQid (int qindex)
		{
			int qid = 0;
			string bk = "1";
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT QId FROM QuestIds WHERE [Index]<@qindex AND Incorrect=@i ORDER BY [Index] DESC";	
				command.Parameters.Add (new SqliteParameter ("@qindex", qindex));
				command.Parameters.Add (new SqliteParameter ("@i", bk));
				qid = Convert.ToInt32 (command.ExecuteScalar ());
			}			
			return qid;
		}	
		
		/// <summary>
		/// Has no ORDER BY; ExecuteScalar takes whichever matching row SQLite returns first.
		/// </summary>
		public static int GetNextBkQid (int qindex)
		{
			int qid = 0;
			string bk = "1";
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT QId FROM QuestIds WHERE [Index]>@qindex AND Bookmarked=@i";	
				command.Parameters.Add (new SqliteParameter ("@qindex", qindex));
				command.Parameters.Add (new SqliteParameter ("@i", bk));
				qid = Convert.ToInt32 (command.ExecuteScalar ());
			}			
			return qid;
		}

		/// <summary>
		/// Orders by Index, so the first row is the nearest later bookmarked question.
		/// </summary>
		public static int GetNextBkQidExam (int qindex)
		{
			int qid = 0;
			string bk = "1";
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT QId FROM QuestIds WHERE [Index]>@qindex AND Bookmarked=@i ORDER BY [Index]";	
				command.Parameters.Add (new SqliteParameter ("@qindex", qindex));
				command.Parameters.Add (new SqliteParameter ("@i", bk));
				qid = Convert.ToInt32 (command.ExecuteScalar ());
			}			
			return qid;
		}	
		
		public static int GetNextUnansQid (int qindex)
		{
			int qid = 0;
			string unans = "0";
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT QId FROM QuestIds WHERE [Index]>@qindex AND Attempted=@i";	
				command.Parameters.Add (new SqliteParameter ("@qindex", qindex));
				command.Parameters.Add (new SqliteParameter ("@i", unans));
				qid = Convert.ToInt32 (command.ExecuteScalar ());
			}			
			return qid;
		}	

		public static int GetNextUnansQidExam (int qindex)
		{
			int qid = 0;
			string unans = "0";
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT QId FROM QuestIds WHERE [Index]>@qindex AND Attempted=@i ORDER BY [Index]";	
				command.Parameters.Add (new SqliteParameter ("@qindex", qindex));
				command.Parameters.Add (new SqliteParameter ("@i", unans));
				qid = Convert.ToInt32 (command.ExecuteScalar ());
			}			
			return qid;
		}	

	
		public static int GetNextIncorrQid (int qindex)
		{
			int qid = 0;
			string bk = "1";
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT QId FROM QuestIds WHERE [Index]>@qindex AND Incorrect=@i";	
				command.Parameters.Add (new SqliteParameter ("@qindex", qindex));
				command.Parameters.Add (new SqliteParameter ("@i", bk));
				qid = Convert.ToInt32 (command.ExecuteScalar ());
			}			
			return qid;
		}
		
		/// <summary>
		/// Returns nonzero when the question has a BookMark row with Deleted 0.
		/// </summary>
		public static int GetBookMark (int qid)
		{				
			int bkval = 0;
			int zero=0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM BookMark WHERE QId=@qid AND Deleted=@zr";				
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.Parameters.Add (new SqliteParameter ("@zr", zero));
				bkval = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return bkval;
		}
		
		public static int GetBookMarkExam (int qid)
		{				
			int bkval = 0;
			int zero=0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT COUNT(*) FROM BookMarkExam WHERE QId=@qid AND Deleted=@zr";				
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.Parameters.Add (new SqliteParameter ("@zr", zero));
				bkval = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return bkval;
		}		

		
		/// <summary>
		/// Max over an empty table is NULL, so callers use this only when the table already holds
		/// rows.
		/// </summary>
		public static int GetMaxSrNoBookMark ()
		{
			int maxbk = 0;
			using (var command = connection.CreateCommand()) {			
				command.CommandText = "SELECT Max(SrNo) FROM BookMark";		
				maxbk = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return maxbk;
		}
		
		public static int GetMaxSrNoBookMarkExam ()
		{
			int maxbk = 0;
			using (var command = connection.CreateCommand()) {			
				command.CommandText = "SELECT Max(SrNo) FROM BookMarkExam";		
				maxbk = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return maxbk;
		}		
		
		/// <summary>
		/// Appends a bookmark row at the given SrNo with Deleted 0.
		/// </summary>
		public static void InsertBookMarkTable (int qid, int sr)
		{
			int del = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "INSERT INTO BookMark (SrNo,QId,Deleted) VALUES (@sr,@qid,@del)";	
				command.Parameters.Add (new SqliteParameter ("@sr", sr));
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.Parameters.Add (new SqliteParameter ("@del", del));
				command.ExecuteNonQuery ();
			}	
		}		
		
		public static void InsertBookMarkExamTable (int qid, int sr)
		{
			int del = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "INSERT INTO BookMarkExam (SrNo,QId,Deleted) VALUES (@sr,@qid,@del)";	
				command.Parameters.Add (new SqliteParameter ("@sr", sr));
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.Parameters.Add (new SqliteParameter ("@del", del));
				command.ExecuteNonQuery ();
			}	
		}		
		
		/// <summary>
		/// Returns the SrNo of the question's BookMark row, which updatebookmark reads before
		/// deleting the row.
		/// </summary>
		public static int GetIndexBookMark (int qid1)
		{
			int qindex = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT SrNo FROM BookMark WHERE QId=@qindex";				
				command.Parameters.Add (new SqliteParameter ("@qindex", qid1));
				qindex = Convert.ToInt32 (command.ExecuteScalar ());
			}			
			return qindex;
		}		
		
		public static int GetIndexBookMarkExam (int qid1)
		{
			int qindex = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT SrNo FROM BookMarkExam WHERE QId=@qindex";				
				command.Parameters.Add (new SqliteParameter ("@qindex", qid1));
				qindex = Convert.ToInt32 (command.ExecuteScalar ());
			}			
			return qindex;
		}		
		
		/// <summary>
		/// Deleting a row leaves a gap in SrNo that ArrangebookMarkTable closes.
		/// </summary>
		public static void DeleteBookMarkTable (int qid)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "Delete From BookMark Where QId=@qid";
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.ExecuteNonQuery ();
			}				
		}	
		
		public static void DeleteBookMarkExamTable (int qid)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "Delete From BookMarkExam Where QId=@qid";
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.ExecuteNonQuery ();
			}				
		}		
		
		/// <summary>
		/// Moves every SrNo above the deleted one down by one, so the SrNos stay 1..n.
		/// </summary>
		public static void ArrangebookMarkTable (int srno)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "Update BookMark Set SrNo=SrNo-1 Where SrNo>@qid";
				command.Parameters.Add (new SqliteParameter ("@qid", srno));
				command.ExecuteNonQuery ();
			}				
		}		
		
		public static void ArrangebookMarkExamTable (int srno)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "Update BookMarkExam Set SrNo=SrNo-1 Where SrNo>@qid";
				command.Parameters.Add (new SqliteParameter ("@qid", srno));
				command.ExecuteNonQuery ();
			}				
		}		
	
		/// <summary>
		/// Clears every QuestIds.Bookmarked flag before the bookmark table's rows set them again.
		/// </summary>
		public static void UpdateQuestidsForBookMark ()
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "UPDATE QuestIds SET Bookmarked=@setvalue";
						
				command.Parameters.Add (new SqliteParameter ("@setvalue", "0"));
				command.ExecuteNonQuery ();
			}	
		}	
	
		/// <summary>
		/// Clears every Questions.bkmark flag before UpdateBookMarkInQues sets them again from
		/// BookMark.
		/// </summary>
		public static void UpdateQuestionsForBookMark ()
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "UPDATE Questions SET bkmark=@setvalue";
						
				command.Parameters.Add (new SqliteParameter ("@setvalue", "0"));
				command.ExecuteNonQuery ();
			}	
		}
	
		/// <summary>
		/// Returns the QId of the BookMark row at this SrNo, or 0 when there is none.
		/// </summary>
		public static int GetQidBookmark (int qindex)
		{
			int qid = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT QId FROM BookMark WHERE SrNo=@qindex";				
				command.Parameters.Add (new SqliteParameter ("@qindex", qindex));
				qid = Convert.ToInt32 (command.ExecuteScalar ());
			}			
			return qid;
		}
		
		public static int GetQidBookmarkExam (int qindex)
		{
			int qid = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT QId FROM BookMarkExam WHERE SrNo=@qindex";				
				command.Parameters.Add (new SqliteParameter ("@qindex", qindex));
				qid = Convert.ToInt32 (command.ExecuteScalar ());
			}			
			return qid;
		}		
		
		/// <summary>
		/// Sets the Bookmarked flag of one QuestIds row.
		/// </summary>
		public static void SetQuesBookMark (int qid)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "UPDATE QuestIds SET Bookmarked=@setvalue WHERE QId=@qid";		
				command.Parameters.Add (new SqliteParameter ("@setvalue", "1"));
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.ExecuteNonQuery ();
			}	
		}
		
		/// <summary>
		/// Sets the persistent bkmark flag of one Questions row.
		/// </summary>
		public static void SetQuestionsBookMark (int qid)
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "UPDATE Questions SET bkmark=@setvalue WHERE QId=@qid";		
				command.Parameters.Add (new SqliteParameter ("@setvalue", "1"));
				command.Parameters.Add (new SqliteParameter ("@qid", qid));
				command.ExecuteNonQuery ();
			}	
		}
		
		/// <summary>
		/// Empties BookMarkExam at the start of every session.
		/// </summary>
		public static void DeleteBookMarkExam ()
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "DELETE FROM BookMarkExam";							
				command.ExecuteNonQuery ();
			}
		}		

		/// <summary>
		/// Empties BookMark; only kind 500 calls it, and then refills the table.
		/// </summary>
		public static void DeleteBookMark ()
		{
			using (var command = connection.CreateCommand()) {
				command.CommandText = "DELETE FROM BookMark";							
				command.ExecuteNonQuery ();
			}
		}	
		
		/// <summary>
		/// Returns the stored bkmark value as an int, or 0 when the question is missing.
		/// </summary>
		public static int CheckQuestionBookmark (int qid)
		{
			int bkQuestion = 0;
			using (var command = connection.CreateCommand()) {
				command.CommandText = "SELECT bkmark FROM Questions WHERE QId=@qindex";	
				command.Parameters.Add (new SqliteParameter ("@qindex", qid));
				bkQuestion = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return bkQuestion;
		}	
		
		#endregion
	}
}
