/*
 * Checks the grade screen, the question review and the drag-and-drop screen after a study session
 * of the first set. Each constructor starts from a fresh database. AnswerHalf leaves a known mix
 * of right, wrong and skipped answers, and the grade and review tests compare against it.
 */
using Android.StandIn;
using Android.Widget;
using Xunit;

namespace CCNPSwitch.Tests
{
    public class GradeTests
    {
        public GradeTests()
        {
            App.Fresh();
            App.Session("radioLearn");
        }

        /// <summary>Set 1: Q1, Q2 and Q5 right, Q3 and Q6 wrong, the drag-and-drop Q4 left.</summary>
        static void AnswerHalf()
        {
            // Q1 is answered right and also gets the note "dot1q", which the read-only review test
            // expects to see.
            App.Do("tap 802.1Q", "tap cmdNotes", "type txtNotes dot1q", "tap butSave", "dialog OK", "tap butCancel");
            // Q2 gets both right options and Q3 the wrong SW2. The two cmdNext taps after Q3 skip
            // Q4 unanswered.
            App.Do("tap cmdNext", "tap trunk", "tap dynamic auto", "tap cmdNext", "tap SW2", "tap cmdNext", "tap cmdNext");
            App.Do("tap 32768", "tap cmdNext", "tap Listening");
            App.End();
        }

        [Fact]
        public void TheGradeCountsTheAnswersPerCategory()
        {
            AnswerHalf();
            // Three right of six gives 50 percent and Fail, so 50 is below the pass mark. The two
            // category lines add up to those 3 of 6.
            string screen = App.Screen;
            Assert.Contains("Right: 3", screen);
            Assert.Contains("Percentage: 50", screen);
            Assert.Contains("Result: Fail", screen);
            Assert.Contains("VLANs and Trunking | 2/3", screen);
            Assert.Contains("Spanning Tree | 1/3", screen);
            Assert.Equal(1, App.Scalar("SELECT COUNT(*) FROM Results WHERE Percentage='50' AND Result='Fail'"));
        }

        [Fact]
        public void ShowingEveryAnswerPasses()
        {
            App.Do("tap cmdShowAns", "tap cmdNext", "tap cmdShowAns", "tap cmdNext", "tap cmdShowAns", "tap cmdNext");
            // Q4 has no Show Answer on the exam screen, so its answer is shown from the
            // drag-and-drop screen through its Show button before closing.
            App.Do("tap cmdExihibit", "tap Show", "tap butClose", "tap cmdNext", "tap cmdShowAns", "tap cmdNext", "tap cmdShowAns");
            App.End();
            Assert.Contains("Percentage: 100", App.Screen);
            Assert.Contains("Result: Pass", App.Screen);
        }

        [Fact]
        public void TheReviewShowsTheLearnersAndTheRightAnswers()
        {
            AnswerHalf();
            App.Do("tap ReviewQues");
            Assert.Contains("2. 802.1Q (your answer) (right answer)", App.Screen);
            Assert.Equal("Correct", App.Text("QStatus"));
            // Two Next taps go from Q1 to Q3, where the wrong SW2 is marked apart from the right
            // SW1.
            App.Do("tap Next", "tap Next");
            Assert.Contains("1. SW1 (right answer)", App.Screen);
            Assert.Contains("2. SW2 (your answer)", App.Screen);
            Assert.Equal("Incorrect", App.Text("QStatus"));
            // From Q3, three taps reach Q6 and the fourth is refused.
            App.Do("tap Next", "tap Next", "tap Next", "tap Next");
            Assert.Equal("You are at last question", App.Dialog);
        }

        [Fact]
        public void TheReviewOpensItsScreensReadOnly()
        {
            AnswerHalf();
            // Notes open from the review with the saved text but with saving disabled.
            App.Do("tap ReviewQues", "tap Notes");
            Assert.Equal("dot1q", App.Text("txtNotes"));
            Assert.False(App.View<Button>("butSave").Enabled);
            App.Do("back", "tap ButExplain");
            Assert.Equal("Explanation", Device.Top.Title);
            // Three Next taps reach Q4. Its exhibit opens the drag-and-drop screen with spinner id
            // 1 and the Show button both disabled.
            App.Do("back", "tap Next", "tap Next", "tap Next", "tap butExhibit");
            Assert.IsType<DragNDropActivity>(Device.Top);
            Assert.False(Device.Top.FindViewById<Spinner>(1).Enabled);
            Assert.False(App.View<Button>("Show").Enabled);
            // Opening Q3's exhibit and coming back must not lose the review's place, so the next
            // step still lands on Q4.
            App.Do("back", "tap Prev", "tap butExhibit", "back", "tap Next");
            Assert.Equal("Question ID: 4", App.Text("textQid"));
        }
    }

    public class DragNDropTests
    {
        public DragNDropTests()
        {
            App.Fresh();
            App.Session("radioLearn");
            // Three taps reach Q4, and its exhibit opens the drag-and-drop screen.
            App.Do("tap cmdNext", "tap cmdNext", "tap cmdNext", "tap cmdExihibit");
        }

        /// <summary>Chooses for item k the answer of row match(k): entries list the answers by AnsRand.</summary>
        static void Match(params int[] rows)
        {
            // For each of the four items, this selects the entry at the AnsRand position of the
            // row given for it. For example, Match(1, 2, 4, 3) gives item 3 the entry of row 4.
            for (int item = 1; item <= 4; item++)
            {
                App.Do("item " + item + " " + App.Scalar("SELECT AnsRand FROM DragNDrop WHERE QId=4 AND AnsSrno=" + rows[item - 1]));
            }
            // Closing the screen and moving on is what grades Q4.
            App.Do("tap butClose", "tap cmdNext");
        }

        [Fact]
        public void MatchingEveryItemRightIsGradedRight()
        {
            Match(1, 2, 3, 4);
            Assert.Equal(0, App.Scalar("SELECT Incorrect FROM QuestIds WHERE QId=4"));
            Assert.Equal(1, App.Scalar("SELECT Attempted FROM QuestIds WHERE QId=4"));
        }

        [Fact]
        public void AWrongMatchIsGradedWrong()
        {
            Match(1, 2, 4, 3);
            Assert.Equal(1, App.Scalar("SELECT Incorrect FROM QuestIds WHERE QId=4"));
            App.Do("tap cmdPrev", "tap cmdExihibit");
            // Reopening shows the stored choice: row 3 holds AnsSel 4, and spinner 3 sits at row
            // 4's AnsRand position.
            Assert.Equal(4, App.Scalar("SELECT AnsSel FROM DragNDrop WHERE QId=4 AND AnsSrno=3"));
            Assert.Equal((int)App.Scalar("SELECT AnsRand FROM DragNDrop WHERE QId=4 AND AnsSrno=4"), Device.Top.FindViewById<Spinner>(3).SelectedItemPosition);
        }
    }
}
