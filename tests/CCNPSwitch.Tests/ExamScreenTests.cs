/*
 * Drives the exam screen with text commands and checks dialogs, view state and rows read straight
 * from the SQLite file. Each constructor deletes the database, relaunches and starts a session, so
 * every test begins on the first question with no stored answers, bookmarks or notes.
 * ExamScreenTests uses an untimed study session. TimerTests uses a timed exam and checks that
 * running out of time grades the session exactly once.
 */
using System.Linq;
using Android.App;
using Android.StandIn;
using Android.Widget;
using Xunit;

namespace CCNPSwitch.Tests
{
    /// <summary>The exam screen in a study session of the first set (QIds 1 to 6).</summary>
    public class ExamScreenTests
    {
        public ExamScreenTests()
        {
            App.Fresh();
            App.Session("radioLearn");
        }

        static bool Option(int index)
        {
            // Option n reads the compound button whose id is n - 1, so Option(1) is the view with
            // id 0.
            return Device.Top.FindViewById<CompoundButton>(index - 1).Checked;
        }

        static long Incorrect(int qid)
        {
            // Reads the per-question Incorrect flag. The tests expect 1 after a wrong answer and 0
            // after a right one, and they read it right after cmdNext, which is where grading is
            // seen to happen.
            return App.Scalar("SELECT Incorrect FROM QuestIds WHERE QId=" + qid);
        }

        [Fact]
        public void NextAndPrevStopAtTheEnds()
        {
            App.Do("tap cmdPrev");
            Assert.Equal("You are at first question", App.Dialog);
            App.Do("dialog OK");
            // Five taps from serial 1 reach serial 6 of the six-question set.
            for (int i = 0; i < 5; i++)
            {
                App.Do("tap cmdNext");
            }
            Assert.Equal("Serial No: 6 of 6", App.Text("txtQcount"));
            App.Do("tap cmdNext");
            Assert.Equal("You are at last question", App.Dialog);
        }

        [Fact]
        public void AnswersAreKeptResetAndShown()
        {
            // Answers Q1, puts two answers on Q2 and steps back, so the checks show that choices
            // survive leaving and revisiting a question.
            App.Do("tap 802.1Q", "tap cmdNext", "tap trunk", "tap dynamic auto", "tap cmdPrev");
            Assert.True(Option(2));
            App.Do("tap cmdNext");
            Assert.True(Option(2) && Option(3));
            // Reset clears the checks on screen and also deletes Q2's rows from AnsSelected.
            App.Do("tap cmdReset");
            Assert.False(Option(2) || Option(3));
            Assert.Equal(0, App.Scalar("SELECT COUNT(*) FROM AnsSelected WHERE QId=2"));
            // Show Answer checks exactly Q2's right options, 2 and 3, and leaves option 1
            // unchecked.
            App.Do("tap cmdShowAns");
            Assert.True(Option(2) && Option(3) && !Option(1));
        }

        [Fact]
        public void SingleAndMultipleAnswersAreGraded()
        {
            App.Do("tap ISL", "tap cmdNext");
            Assert.Equal(1, Incorrect(1));
            App.Do("tap cmdPrev", "tap 802.1Q", "tap cmdNext");
            Assert.Equal(0, Incorrect(1));
            App.Do("tap trunk", "tap cmdNext");
            Assert.Equal(1, Incorrect(2));
            App.Do("tap cmdPrev", "tap dynamic auto", "tap cmdNext");
            Assert.Equal(0, Incorrect(2));
            // Adding a third choice to Q2's two right ones makes it wrong again, so a
            // multiple-answer question counts as right only for the exact set.
            App.Do("tap cmdPrev", "tap access", "tap cmdNext");
            Assert.Equal(1, Incorrect(2));
        }

        [Fact]
        public void RemovingABookmarkKeepsTheOrderDense()
        {
            App.Do("tap cbBookmark", "tap cmdNext", "tap cbBookmark", "tap cmdNext", "tap cbBookmark", "tap cmdNext");
            // Q1, Q2 and Q3 were bookmarked. Removing Q2's leaves two rows, and Q3's SrNo drops
            // from 3 to 2.
            App.Do("tap cmdPrev", "tap cmdPrev", "tap cbBookmark", "tap cmdNext");
            Assert.Equal(2, App.Scalar("SELECT COUNT(*) FROM BookMark"));
            Assert.Equal(2, App.Scalar("SELECT SrNo FROM BookMark WHERE QId=3"));
        }

        [Fact]
        public void NotesAreAddedChangedAndDeleted()
        {
            App.Do("tap cmdNotes", "tap butSave");
            Assert.Equal("Please enter some notes to save", App.Dialog);
            App.Do("dialog OK", "tap butDel");
            Assert.Equal("No notes present for this question", App.Dialog);
            App.Do("dialog OK", "type txtNotes first", "tap butSave");
            Assert.Equal("Notes saved", App.Dialog);
            // Saving again on a question that has notes stores the new text "second".
            App.Do("dialog OK", "type txtNotes second", "tap butSave", "dialog OK");
            Assert.Equal(1, App.Scalar("SELECT COUNT(*) FROM User_Notes WHERE notesfor_ques='second'"));
            App.Do("tap butDel");
            Assert.Equal("Notes deleted for this question", App.Dialog);
            // After a delete and a fresh save, leaving the question and coming back turns the
            // notes button green.
            App.Do("dialog OK", "type txtNotes kept", "tap butSave", "dialog OK", "tap butCancel", "tap cmdNext", "tap cmdPrev");
            Assert.Equal(Android.Graphics.Color.Green.ToArgb(), App.View<Button>("cmdNotes").CurrentTextColor);
        }

        [Fact]
        public void FlashCardShowsTheExplanation()
        {
            App.Do("tap cmdFlash");
            Assert.Equal("Flash Card", Device.Top.Title);
            Assert.StartsWith("802.1Q is the IEEE standard", App.Text("qExp"));
            App.Do("tap clsFlshCard", "tap cmdNext");
            Assert.Equal("Question ID: 2", App.Text("txtQid"));
        }

        [Fact]
        public void ExhibitOpensOnlyForAQuestionWithAnImage()
        {
            // Q1 has no image, so its exhibit button is disabled. Q3 has one and loads
            // exhibit1.png.
            Assert.False(App.View<Button>("cmdExihibit").Enabled);
            App.Do("tap cmdNext", "tap cmdNext", "tap cmdExihibit");
            Assert.Contains("exhibit1.png", App.View<Android.Webkit.WebView>("webView").LoadedData);
            App.Do("back", "tap cmdNext");
            Assert.Equal("Question ID: 4", App.Text("txtQid"));
        }

        [Fact]
        public void FeedbackHandsAnEmailToAnotherApp()
        {
            App.Do("tap txtfeedback");
            // Single also asserts that exactly one intent was handed to other apps.
            var email = Device.HandedToOtherApps.Single();
            Assert.Equal("Feedback : CCNP Switch Practice Exam - Question ID : 1", email.GetStringExtra(Android.Content.Intent.ExtraSubject));
            Assert.Equal("feedback@vendor.example", email.GetStringArrayExtra(Android.Content.Intent.ExtraEmail).Single());
        }

        [Fact]
        public void EndAsksFirstThenGrades()
        {
            // "No" keeps the exam on top. The back key asks the same question, and "Yes" opens the
            // grade screen and removes the exam from the stack.
            App.Do("tap cmdEnd", "dialog No");
            Assert.IsType<MainActivity>(Device.Top);
            App.Do("back");
            Assert.Equal("Do you want to end the exam?", App.Dialog);
            App.Do("dialog Yes");
            Assert.IsType<GradeActivity>(Device.Top);
            Assert.DoesNotContain(Device.Activities, a => a is MainActivity);
        }
    }

    public class TimerTests
    {
        public TimerTests()
        {
            App.Fresh();
            App.Session("radioExam");
        }

        [Fact]
        public void TimeUpEndsTheExamOnceEvenFromAnotherScreen()
        {
            // The time-up at 601 seconds fires while the notes screen is on top. The extra wait
            // checks that it does not fire again, and Results holds one row.
            App.Do("tap cmdNotes", "wait 601", "wait 5");
            Assert.IsType<GradeActivity>(Device.Top);
            Assert.Equal(1, App.Scalar("SELECT COUNT(*) FROM Results"));
        }

        [Fact]
        public void AnEndedExamGetsNoLateTimeUp()
        {
            // The exam is ended by hand first, so waiting past the limit must add neither a second
            // grade screen nor a second result.
            App.End();
            App.Do("wait 601");
            Assert.Single(Device.Activities.OfType<GradeActivity>());
            Assert.Equal(1, App.Scalar("SELECT COUNT(*) FROM Results"));
        }
    }
}
