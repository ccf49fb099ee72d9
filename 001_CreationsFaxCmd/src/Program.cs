/*
 * Command-line tool that turns one switch into an action name, reads a fax server address from a
 * per-user INI file, and posts the action as a form to that server's myfax.php, then prints the
 * reply. Main checks the arguments first, so bad input prints usage and exits before the config
 * file is read. GetResponseAsync makes the HTTP call, and Main blocks on its result.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.IO;
using System.Collections.Generic;

namespace CreationsFaxCmd
{
    class Program
    {
        private static readonly HttpClient client = new HttpClient();

        static void Main(string[] args)
        {

            var erInfo = "Please input parameters !\r\n -status \"Show Fax Status in Server!\"\r\n -statusAll \"Show Fax All Status in Server!\"\r\n -rm [jobid] \"Remove fax job of jobid !\"";
            if (args.Length < 1)
            {
                Console.WriteLine(erInfo);
                return;
            }
            var actionStr = "";
            var jobID = "";
           
            // Only "-rm" needs a second argument; "-rm 42" gives action "delete" and job "42",
            // while the other switches send job as an empty string.
            switch (args[0])
                {
                    case "-status":
                        actionStr = "status";
                        break;
                    case "-statusAll":
                        actionStr = "statusAll";
                        break;
                    case "-rm":
                        if(args.Length < 2)
                        {
                            Console.WriteLine(erInfo);
                            return;
                        }
                        actionStr = "delete";
                        jobID = args[1];
                        break;
                    default:
                        Console.WriteLine(erInfo);
                        return;
                }
      

            var configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Winprint HylaFAX Reloaded\\wphfgui.ini");
            // ReadAllLines throws if the INI file is missing.
            string[] lines = System.IO.File.ReadAllLines(configPath);
            var ip = "";
            foreach (var line in lines)
            {
                // The match ignores case and must start the line; "Server=host" yields "host", and
                // anything after a second '=' is dropped.
                if (line.ToLower().IndexOf("server=") == 0)
                {
                    ip = line.Split('=')[1];
                    break;
                }
            }
            if (ip.Equals(""))
            {
                Console.WriteLine("Please setting Fax Printer First !");
                return;
            }
            var dict = new Dictionary<string, string>
            {
                { "action", actionStr },
                { "job",  jobID}
            };
            // Result blocks until the POST finishes; a failure surfaces wrapped in an
            // AggregateException.
            Console.WriteLine(GetResponseAsync(ip, dict).Result);
        }


        static async Task<string> GetResponseAsync(string serverip, Dictionary<string, string> values)
        {
            var content = new FormUrlEncodedContent(values);
            // The status code is not checked, so an error page's body is returned and printed like
            // any reply.
            var response = await client.PostAsync("http://" + serverip + "/myfax.php", content);

            var responseString = await response.Content.ReadAsStringAsync();
            return responseString;
        }
    }
}
