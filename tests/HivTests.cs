using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class HivTests
    {
        static string Hiv(StandIn server, Run run, params string[] args)
        {
            return run.Exec("hiv.exe", "HIV_DOMDOMAIN=" + server.Url.TrimEnd('/'), args);
        }

        /// <summary>
        /// Assert.Single fails when the run wrote no log file or more than one.
        /// </summary>
        static string Log(Run run) => File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(run.Bin, "Log"))));

        [Fact]
        public void UploadSendsEachXmlAndRenamesIt()
        {
            using (var server = new StandIn())
            {
                var run = new Run("004_hiv/src");
                run.File("up/a.xml", "<HIVDR001><Content><PrsnId>A123</PrsnId><姓名>王小明</姓名></Content></HIVDR001>");
                run.File("up/b.xml", "<HIVDR001><Content><PrsnId>B456</PrsnId></Content></HIVDR001>");

                Hiv(server, run, "HIVDR", "0123456789", "1", Path.Combine(run.Dir, "up"));

                // Each sent file is renamed with a suffix after .xml, so no .xml files remain.
                Assert.Single(Directory.GetFiles(Path.Combine(run.Dir, "up"), "a.xml.*"));
                Assert.Single(Directory.GetFiles(Path.Combine(run.Dir, "up"), "b.xml.*"));
                Assert.Empty(Directory.GetFiles(Path.Combine(run.Dir, "up"), "*.xml"));
                string kept = string.Join("", Directory.GetFiles(Path.Combine(server.Run.Dir, "cdc/0123456789"), "*.xml").Select(File.ReadAllText));
                Assert.Contains("<姓名>王小明</姓名>", kept);
                Assert.Contains("B456", kept);
                Assert.Contains("完成拋轉,共2筆", Log(run));
            }
        }

        [Fact]
        public void AFolderWithoutXmlIsLoggedAndNothingSent()
        {
            using (var server = new StandIn())
            {
                var run = new Run("004_hiv/src");
                Directory.CreateDirectory(Path.Combine(run.Dir, "up"));
                Hiv(server, run, "HIVDR", "0123456789", "1", Path.Combine(run.Dir, "up"));
                Assert.Contains("目錄下沒有拋轉的xml檔,請確認!", Log(run));
                // Upload creates the cdc folder only when it keeps a document.
                Assert.False(Directory.Exists(Path.Combine(server.Run.Dir, "cdc")));
            }
        }

        [Fact]
        public void DownloadAppendsTheReplyToResultHivdl()
        {
            using (var server = new StandIn())
            {
                var run = new Run("004_hiv/src");
                run.File("up/a.xml", "<HIVDR001><Content><PrsnId>A123</PrsnId></Content></HIVDR001>");
                Hiv(server, run, "HIVDR", "0123456789", "2", Path.Combine(run.Dir, "up"));

                Hiv(server, run, "DLHIVDR", "0123456789", "2", "20261201", "P01", "T01");

                string result = File.ReadAllText(Path.Combine(run.Bin, "result_hivdl.txt"));
                Assert.Contains("\"PTNT_ID\":\"T01\"", result);
                Assert.Contains("\"COUNT\":1", result);
                Assert.Contains("\"COUNT\":1", Log(run));
            }
        }
    }
}
