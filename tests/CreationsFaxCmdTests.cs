using Xunit;

namespace Tests
{
    public class CreationsFaxCmdTests
    {
        static string Fax(string server, params string[] args)
        {
            var run = new Run("001_CreationsFaxCmd/src");
            run.File(".config/Winprint HylaFAX Reloaded/wphfgui.ini", "[Settings]\r\nserver=" + server + "\r\n");
            return run.Exec("CreationsFaxCmd.exe", null, args);
        }

        [Fact]
        public void StatusListsTheQueuedJobs()
        {
            using (var server = new StandIn())
            {
                string output = Fax(server.Host, "-status");
                Assert.Contains("101", output);
                Assert.Contains("102", output);
                Assert.DoesNotContain("103", output);
            }
        }

        [Fact]
        public void StatusAllListsEveryJob()
        {
            using (var server = new StandIn())
            {
                string output = Fax(server.Host, "-statusAll");
                Assert.Contains("101", output);
                Assert.Contains("104", output);
            }
        }

        [Fact]
        public void RmRemovesTheJob()
        {
            using (var server = new StandIn())
            {
                Assert.Contains("Job 101 removed", Fax(server.Host, "-rm", "101"));
                // The delete above stays in this StandIn's job list, so statusAll no longer shows
                // 101; a new StandIn reads the jobs file again.
                Assert.DoesNotContain("101", Fax(server.Host, "-statusAll"));
                Assert.Contains("Job 999 is not in the queue", Fax(server.Host, "-rm", "999"));
            }
        }

        [Fact]
        public void MistakesAreTold()
        {
            // No server is started for this test.
            Assert.StartsWith("Please input parameters !", Fax("127.0.0.1:9"));
            Assert.StartsWith("Please input parameters !", Fax("127.0.0.1:9", "-rm"));
            Assert.StartsWith("Please input parameters !", Fax("127.0.0.1:9", "-stop"));
            Assert.Equal("Please setting Fax Printer First !", Fax("", "-status").Trim());
        }
    }
}
