/*
 * Tests the review list and its filters. Each test starts on Q3 after answering Q1 and bookmarking
 * Q1 and Q3.
 */
using Android.StandIn;
using Xunit;

namespace CCNPSwitch.Tests
{
    public class ReviewTests
    {
        public ReviewTests()
        {
            App.Fresh();
            App.Session("radioLearn");
            // Review is opened from Q3, which is where back returns to.
            App.Do("tap 802.1Q", "tap cbBookmark", "tap cmdNext", "tap cmdNext", "tap cbBookmark", "tap cmdReview");
        }

        [Fact]
        public void TheListMarksEachQuestionAndARowJumpsToIt()
        {
            Assert.Contains("Serial No: 1 | Question ID: 1 | Which trunking encapsulation is the IEEE standard? | Attempted: Yes | Bookmarked: Yes", App.Screen);
            Assert.Contains("Serial No: 2 | Question ID: 2 | Which two port modes form a trunk with a port in dynamic desirable mode? (Choose two) | Attempted: No | Bookmarked: No", App.Screen);
            // The row index is zero-based: row 4 is Q5, at serial 5 of 6.
            App.Do("item listQues 4");
            Assert.Equal("Question ID: 5", App.Text("txtQid"));
            Assert.Equal("Serial No: 5 of 6", App.Text("txtQcount"));
        }

        [Fact]
        public void TheBookmarkFilterStepsThroughItsQuestions()
        {
            // The bookmark filter steps only through Q1 and Q3 and numbers them 2 of 2.
            App.Do("tap cmdBookmarked");
            Assert.Equal("Question ID: 1", App.Text("txtQid"));
            App.Do("tap cmdNext");
            Assert.Equal("Question ID: 3", App.Text("txtQid"));
            Assert.Equal("Serial No: 2 of 2", App.Text("txtQcount"));
            App.Do("tap cmdNext");
            Assert.Equal("You are at last question", App.Dialog);
        }

        [Fact]
        public void BackReturnsToTheQuestionOnScreen()
        {
            App.Do("back");
            Assert.Equal("Question ID: 3", App.Text("txtQid"));
            App.Do("tap cmdNext");
            Assert.Equal("Question ID: 4", App.Text("txtQid"));
        }

        [Fact]
        public void AnEmptyFilterIsRefused()
        {
            // Both bookmarks are removed before the filter is tried, so it is refused and the
            // review stays open.
            App.Do("back", "tap cbBookmark", "tap cmdPrev", "tap cmdPrev", "tap cbBookmark", "tap cmdReview", "tap cmdBookmarked");
            Assert.Equal("There are no bookmarked questions", App.Dialog);
            Assert.IsType<ReviewActivity>(Device.Top);
        }

        [Fact]
        public void AStepWithNoFurtherQuestionStays()
        {
            // Answering Q2 while stepping takes it out of the unanswered set. Stepping back from
            // Q3 then finds nothing earlier and stays on Q3.
            App.Do("tap cmdUnanswered", "tap cmdNext", "tap cmdPrev", "tap trunk", "tap cmdNext", "tap cmdPrev");
            Assert.Equal("You are at first question", App.Dialog);
            App.Do("dialog OK");
            Assert.Equal("Question ID: 3", App.Text("txtQid"));
        }
    }
}
