// Stand-in for the fax server's myfax.php: a fax queue read at start from the jobs file
// (job id, state, number, pages a line) that the actions status, statusAll and delete work on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace StandInServer
{
    class FaxServer
    {
        readonly List<string[]> jobs;

        public FaxServer(string jobsFile)
        {
            jobs = File.ReadAllLines(jobsFile).Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => l.Split(',')).ToList();
        }

        /// <summary>Takes the form action=...&amp;job=... and answers plain text.</summary>
        public string Handle(string form)
        {
            var values = form.Split('&').Select(p => p.Split('='))
                .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
            string action = values.ContainsKey("action") ? values["action"] : "";
            string job = values.ContainsKey("job") ? values["job"] : "";
            switch (action)
            {
                case "status":
                    return List(jobs.Where(j => j[1] == "queued" || j[1] == "sending"));
                case "statusAll":
                    return List(jobs);
                case "delete":
                    if (jobs.RemoveAll(j => j[0] == job) == 0)
                        return "Job " + job + " is not in the queue.";
                    return "Job " + job + " removed.";
                default:
                    return "Unknown action: " + action;
            }
        }

        static string List(IEnumerable<string[]> list)
        {
            var text = new StringBuilder("JID   STATE     NUMBER          PAGES\n");
            foreach (var j in list)
                text.AppendFormat("{0,-5} {1,-9} {2,-15} {3}\n", j[0], j[1], j[2], j[3]);
            return text.ToString();
        }
    }
}
