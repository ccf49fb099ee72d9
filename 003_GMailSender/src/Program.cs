/*
 * Sends one email through the Gmail API from command-line arguments: sender, subject, body,
 * comma-separated recipients and optional comma-separated attachment paths. Main authorizes with
 * OAuth from a client secret file, caching the token under the user's personal folder. It then
 * builds a MIME message with AE.Net.Mail, serializes it, base64url-encodes it and sends it for the
 * authorized account. Passing exactly two arguments with "init" second only runs the
 * authorization, so later runs reuse the cached token. The sender argument is only logged.
 */
using System;
using System.IO;
using System.Threading;

using Google.Apis.Auth.OAuth2;
using Google.Apis.Gmail.v1;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Services;
using Google.Apis.Util.Store;

using System.Text;
using System.Net.Mail;
using AE.Net.Mail;

using log4net;

[assembly: log4net.Config.XmlConfigurator(Watch = true)]

namespace GMailSender
{
  class Program
  {
    static string[] Scopes = { GmailService.Scope.GmailSend };
    static string ApplicationName = "CyneRa MRP Gmail Sender";
    
    private static readonly ILog logger = LogManager.GetLogger(typeof(Program));

    static void Main(string[] args)
    {
      logger.Debug("args.length:" + args.Length);
      
      // Only counts of 0, 1 and 3 are rejected here; for example, three arguments print the usage,
      // while two arguments pass even when the second is not "init" and then do nothing.
      if ( (args.Length != 2) && (args.Length < 4 ))
      {
        Console.WriteLine("參數(均為必輸):\r\n GMailSender.exe 寄件者 標題 內文 收件者 附件");
        return; 
      }
      else
      {
        if ((args[1] == "init") || (args.Length >= 4 ))    // the caller passes 'init' on first install
        {
          UserCredential credential;

          using (var stream =
              new FileStream("Properties/client_secret.json", FileMode.Open, FileAccess.Read))
          {
            string credPath = System.Environment.GetFolderPath(
                Environment.SpecialFolder.Personal);
            credPath = Path.Combine(credPath, ".credentials/CyneRa-gmail.json");

            // Result blocks until authorization finishes; the first run asks for consent, and
            // later runs read the token saved in the FileDataStore at credPath.
            credential = GoogleWebAuthorizationBroker.AuthorizeAsync(
                GoogleClientSecrets.Load(stream).Secrets,
                Scopes,
                "user",
                CancellationToken.None,
                new FileDataStore(credPath, true)).Result;
            logger.Debug("Credential file saved to: " + credPath);
          }

          // Create Gmail API service.
          var service = new GmailService(new BaseClientService.Initializer()
          {
            HttpClientInitializer = credential,
            ApplicationName = ApplicationName,
          });

          if (args.Length >= 4)
            logger.Info("GMailSender.exe " + args[0] + ";" + args[1] + ";" + args[2] + ";" + args[3]);
          else
            logger.Info("GMailSender.exe " + args[0] + ";" + args[1]);
          //send
          if (args.Length >= 4)
          {
            try
            {
              AE.Net.Mail.MailMessage message = new AE.Net.Mail.MailMessage()
              {
                Subject = "=?UTF-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(args[1])) + "?=",
                Body = args[2]
              };

              if ((args.Length > 4) && (args[4] != null ) && (args[4] != String.Empty)  )
              {
                string[] FILEs = null;
                // A comma at index 0 does not split, so ",a.pdf" is treated as one path.
                if ( args[4].IndexOf(",") > 0 )
                  FILEs = args[4].Split(',');
                else
                  FILEs = new string[] { args[4] };
                
                for ( int k=0 ; k< FILEs.Length ; k++ )
                { 
                  logger.Info("Append File:" + FILEs[k]);

                  // A missing file ends the program before anything is sent, including when
                  // earlier files were found.
                  if (!File.Exists(FILEs[k]))
                  {
                    logger.Info("附加檔案不存在:" + FILEs[k]);
                    Console.WriteLine("附加檔案不存在:" + FILEs[k]);
                    return;
                  }
                  AE.Net.Mail.Attachment attachment = new AE.Net.Mail.Attachment(
                            File.ReadAllBytes(FILEs[k]), "attachment",
                            Path.GetFileName(FILEs[k]), true);
                         //e.g. "attachment" "1G.pdf"
                  message.Attachments.Add(attachment);
                }
              }
              
              string[] EMs = null;

              // An empty recipient argument leaves the To list empty, but the message is still
              // sent.
              if (args[3] != null && args[3] != string.Empty) 
              {
                if (args[3].IndexOf(",") > 0)
                  EMs = args[3].Split(',');
                else
                  EMs = new string[] { args[3] };

                for (int i = 0; i < EMs.Length; i++)
                  message.To.Add(new System.Net.Mail.MailAddress(EMs[i]));
              }

              StringWriter writer = new StringWriter();
              message.Save(writer);

              Message gmailMessage = new Message();
              gmailMessage.Raw = Base64UrlEncode(writer.ToString());
              // "me" names the account whose token authorized the service.
              service.Users.Messages.Send(gmailMessage, "me").Execute();
            }
            catch (Exception ex)
            {
              // Any failure while building or sending the message is logged and its message
              // printed, and the success log is skipped.
              logger.Info("寄送時發生錯誤:", ex);
              Console.Write(ex.Message);
              return;
            }
            logger.Info("寄件成功!");
          }
        }
      }
    }

    /// <summary>
    /// The Gmail raw field needs base64url: for example, "?&gt;" gives standard base64 "Pz4=",
    /// which becomes "Pz4" once the padding is removed.
    /// </summary>
    public static string Base64UrlEncode(string input)
    {
      var inputBytes = Encoding.UTF8.GetBytes(input);
      return Convert.ToBase64String(inputBytes)
        .Replace("+", "-")
        .Replace("/", "_")
        .Replace("=", "");
    }
  }
}
