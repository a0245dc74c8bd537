/*
 * Runs the start end to end: commands come line by line from a reader, the screens go to a writer,
 * and the exit code is checked.
 */
using System.IO;
using AndroidHost;
using Xunit;

namespace CCNPSwitch.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartDrivesASessionFromTheLauncherToTheGrade()
        {
            File.Delete(App.DbPath);
            var output = new StringWriter();
            // Q1 is answered right and nothing else, so one right answer is expected and the exit
            // code is 0.
            int code = Phone.Run(new StringReader("type txtCanName Ann\ntap submit\ntap 802.1Q\ntap cmdEnd\ndialog Yes\n"), output);
            Assert.Equal(0, code);
            Assert.Contains("Exam 1 (questions 1-6)", output.ToString());
            Assert.Contains("Right: 1", output.ToString());
        }
    }
}
