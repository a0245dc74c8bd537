/*
 * Covers the launcher from a fresh database: set listing, name check, the three session modes and
 * their question counts and timers, bookmark carry-over, and stored results surviving a relaunch.
 */
using System.IO;
using Android.StandIn;
using Xunit;

namespace CCNPSwitch.Tests
{
    public class LauncherTests
    {
        public LauncherTests()
        {
            App.Fresh();
        }

        [Fact]
        public void FirstStartCreatesTheDatabaseAndShowsTheExamSets()
        {
            Assert.True(File.Exists(App.DbPath));
            Assert.IsType<ModeActivity>(Device.Top);
            // Set index 1 covers questions 7 to 12, so passing 1 to Session starts that set at Q7.
            Assert.Contains("Exam 2 (questions 7-12)", App.Screen);
        }

        [Fact]
        public void AnEmptyNameIsRefused()
        {
            App.Do("tap submit");
            Assert.Equal("Please enter your name", App.Dialog);
            Assert.IsType<ModeActivity>(Device.Top);
        }

        [Fact]
        public void StudyShowsTheChosenSetInOrder()
        {
            App.Session("radioLearn", 1);
            Assert.Equal("Question ID: 7", App.Text("txtQid"));
            Assert.Equal("Serial No: 1 of 6", App.Text("txtQcount"));
            App.Do("tap cmdNext");
            Assert.Equal("Question ID: 8", App.Text("txtQid"));
        }

        [Fact]
        public void TimedExamShufflesItsSetWithItsTime()
        {
            App.Session("radioExam");
            // The timed exam keeps exactly the six QIds of the set in QuestIds, shuffled. Its
            // timer starts under ten minutes, and Flash and Show Answer are disabled.
            Assert.Equal(6, App.Scalar("SELECT COUNT(DISTINCT QId) FROM QuestIds WHERE QId BETWEEN 1 AND 6"));
            Assert.Equal(6, App.Scalar("SELECT COUNT(*) FROM QuestIds"));
            Assert.StartsWith("Time left: 0:09:", App.Text("textTime"));
            Assert.False(App.View<Android.Widget.Button>("cmdFlash").Enabled);
            Assert.False(App.View<Android.Widget.Button>("cmdShowAns").Enabled);
        }

        [Fact]
        public void FinalExamTakesTheWholeBankForAnHour()
        {
            // The final exam takes all twelve questions with a timer just under an hour.
            App.Session("radioFinal");
            Assert.Equal("Serial No: 1 of 12", App.Text("txtQcount"));
            Assert.StartsWith("Time left: 0:59:", App.Text("textTime"));
        }

        [Fact]
        public void StudyBookmarksCarryOverIntoABookmarkedSession()
        {
            App.Session("radioLearn");
            App.Do("tap cmdNext", "tap cbBookmark", "tap cmdNext");
            App.End();
            // Back returns from the grade screen to the launcher. The Q2 bookmark made in study is
            // the only question of the bookmarked session.
            App.Do("back");
            App.Session("radioBookmark");
            Assert.Equal("Question ID: 2", App.Text("txtQid"));
            Assert.Equal("Serial No: 1 of 1", App.Text("txtQcount"));
        }

        [Fact]
        public void BookmarkedStudyWithoutBookmarksIsRefused()
        {
            App.Session("radioBookmark");
            Assert.Equal("There are no bookmarked questions", App.Dialog);
            Assert.IsType<ModeActivity>(Device.Top);
        }

        [Fact]
        public void TheResultsListShowsStoredResultsAfterARestart()
        {
            App.Session("radioLearn");
            App.End();
            // Relaunch keeps the database file, so the result stored before it is still listed.
            App.Relaunch();
            App.Do("tap cmdResults");
            Assert.Contains("Name: Ann", App.Screen);
            Assert.Contains("Result : Fail", App.Screen);
        }
    }
}
