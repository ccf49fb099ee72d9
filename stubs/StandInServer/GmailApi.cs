// Stand-in for the Gmail API's send call: refuses a call without a bearer token, decodes raw
// (base64url) and keeps the message as mail/ID.eml, then answers a Message with the new id.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    class GmailApi
    {
        readonly string folder;

        public GmailApi(string folder)
        {
            this.folder = folder;
        }

        public string Send(string authorization, string body)
        {
            if (authorization == null || !authorization.StartsWith("Bearer "))
                throw new UnauthorizedAccessException("Login Required");
            string raw = ((string)JObject.Parse(body)["raw"]).Replace('-', '+').Replace('_', '/');
            byte[] message = Convert.FromBase64String(raw.PadRight(raw.Length + (4 - raw.Length % 4) % 4, '='));
            string id = Guid.NewGuid().ToString("N").Substring(0, 16);
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, id + ".eml"), message);
            return new JObject { ["id"] = id, ["threadId"] = id, ["labelIds"] = new JArray("SENT") }.ToString(Formatting.None);
        }
    }
}
