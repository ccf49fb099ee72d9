// Stand-in for the invoice service: answers {success, msg, code} for a posted {kind, code, num}
// from the invoices file (kind, code, num, message a line).
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    class InvoiceService
    {
        public const string Path = "/invoice/check";

        readonly string[][] invoices;

        public InvoiceService(string invoicesFile)
        {
            invoices = File.ReadAllLines(invoicesFile).Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => l.Split(new[] { ',' }, 4)).ToArray();
        }

        public string Check(string body)
        {
            JObject query;
            try
            {
                query = JObject.Parse(body);
            }
            catch (JsonException)
            {
                return Reply(false, "無法讀取查詢內容", "");
            }
            string kind = (string)query["kind"], code = (string)query["code"], num = (string)query["num"];
            var invoice = invoices.FirstOrDefault(i => i[0] == kind && i[1] == code && i[2] == num);
            if (invoice == null)
                return Reply(false, "查無此發票: " + code + num, code);
            return Reply(true, invoice[3], code);
        }

        static string Reply(bool success, string msg, string code)
        {
            return new JObject { ["success"] = success, ["msg"] = msg, ["code"] = code }.ToString(Formatting.None);
        }
    }
}
