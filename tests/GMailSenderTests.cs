using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class GMailSenderTests
    {
        /// <summary>GMailSender with the sign-in stand-in in place, pointed at the stand-in server.</summary>
        static string Send(StandIn server, Run run, params string[] args)
        {
            string signIn = Path.Combine(Run.Root, "stubs/GoogleSignIn");
            run.File("Properties/client_secret.json", File.ReadAllText(Path.Combine(signIn, "client_secret.json")));
            // FileDataStore names a stored token after the TokenResponse type and the user key, so
            // this is the token for the user "user", kept under the temp folder that Run makes
            // HOME.
            string token = "Google.Apis.Auth.OAuth2.Responses.TokenResponse-user";
            run.File(".credentials/CyneRa-gmail.json/" + token, File.ReadAllText(Path.Combine(signIn, token)));
            return run.Exec("GMailSender.exe", "GMAIL_API_BASE_URI=" + server.Url, args);
        }

        /// <summary>
        /// GmailApi creates this folder only when a send arrives.
        /// </summary>
        static string Mail(StandIn server) => Path.Combine(server.Run.Dir, "mail");

        [Fact]
        public void InitFindsTheCredentialAndSendsNothing()
        {
            using (var server = new StandIn())
            {
                var run = new Run("003_GMailSender/src");
                Assert.Equal("", Send(server, run, "me", "init"));
                Assert.Contains("GMailSender.exe me;init", File.ReadAllText(Path.Combine(run.Bin, "Log/GMailSender.log")));
                Assert.False(Directory.Exists(Mail(server)));
            }
        }

        [Fact]
        public void SendMailsToEachRecipientWithEachAttachment()
        {
            using (var server = new StandIn())
            {
                var run = new Run("003_GMailSender/src");
                // Run.File writes into the working folder, which is where the bare names a.txt and
                // b.pdf point.
                run.File("a.txt", "附件一");
                run.File("b.pdf", "%PDF-1.4");

                Send(server, run, "me", "測試主旨", "內文第一行", "x@example.com,y@example.com", "a.txt,b.pdf");

                // A single .eml means that both recipients are on one message.
                string eml = File.ReadAllText(Assert.Single(Directory.GetFiles(Mail(server), "*.eml")));
                // The pattern takes the Base64 text of a UTF-8 encoded word in the Subject header,
                // and the next line decodes it back.
                string subject = Regex.Match(eml, @"Subject: =\?UTF-8\?B\?(.*)\?=").Groups[1].Value;
                Assert.Equal("測試主旨", Encoding.UTF8.GetString(Convert.FromBase64String(subject)));
                Assert.Contains("內文第一行", eml);
                Assert.Contains("To: x@example.com, y@example.com", eml);
                Assert.Contains("filename=a.txt", eml);
                Assert.Contains("filename=b.pdf", eml);
                Assert.Contains("寄件成功!", File.ReadAllText(Path.Combine(run.Bin, "Log/GMailSender.log")));
            }
        }

        [Fact]
        public void AMissingAttachmentStopsTheSend()
        {
            using (var server = new StandIn())
            {
                var run = new Run("003_GMailSender/src");
                run.File("a.txt", "附件一");
                // c.pdf is never written, so the program stops at it even though a.txt exists, and
                // no mail folder appears.
                Assert.Equal("附加檔案不存在:c.pdf", Send(server, run, "me", "主旨", "內文", "x@example.com", "a.txt,c.pdf").Trim());
                Assert.False(Directory.Exists(Mail(server)));
            }
        }

        [Fact]
        public void AWrongArgumentCountShowsTheUsage()
        {
            using (var server = new StandIn())
                Assert.StartsWith("參數(均為必輸)", Send(server, new Run("003_GMailSender/src"), "me", "主旨", "內文"));
        }
    }
}
