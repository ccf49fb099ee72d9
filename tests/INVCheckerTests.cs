/*
 * Runs INVChecker.exe with a setting.txt in its working folder, holding a base URL line and a path
 * line, and checks the success;message line it prints.
 */
using Xunit;

namespace Tests
{
    public class INVCheckerTests
    {
        static string Check(string setting, params string[] args)
        {
            var run = new Run("005_INVChecker/src");
            run.File("setting.txt", setting);
            return run.Exec("INVChecker.exe", null, args).Trim();
        }

        [Fact]
        public void KnownAndUnknownInvoicesAreAnswered()
        {
            using (var server = new StandIn())
            {
                // server.Url ends in a slash, so the two lines join to /invoice/check, which is
                // InvoiceService's path.
                string setting = server.Url + "\ninvoice/check\n";
                Assert.Equal("True;發票已開立,金額 1200", Check(setting, "1", "AB", "12345678"));
                Assert.StartsWith("False;查無此發票", Check(setting, "1", "AB", "00000000"));
            }
        }

        [Fact]
        public void MistakesAreTold()
        {
            Assert.Equal("false;參數不足", Check("http://127.0.0.1:9/\ninvoice/check\n", "1", "AB"));
            Assert.Equal("False;讀取設定檔異常", Check("http://127.0.0.1:9/\n", "1", "AB", "12345678"));
            // FreePort returns a port whose listener has just stopped, so the request fails and
            // error text follows false;.
            string down = Check("http://127.0.0.1:" + Run.FreePort() + "/\ninvoice/check\n", "1", "AB", "12345678");
            Assert.StartsWith("false;", down);
            Assert.True(down.Length > "false;".Length);
        }
    }
}
