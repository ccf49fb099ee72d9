// Stand-in for the CDC exchange API: UpExcCdcAPI keeps each uploaded XML document under
// cdc/HOS_ID/MSGID.xml; GetHIVDRInfoAPI answers from the query and what it keeps for HOS_ID.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    class CdcExchangeApi
    {
        readonly string folder;

        public CdcExchangeApi(string folder)
        {
            this.folder = folder;
        }

        /// <summary>Answers 1 when DATA_LIST is Base64 XML, else a JSON string that tells the error.</summary>
        public string Upload(string body)
        {
            try
            {
                var post = JObject.Parse(body);
                // The caller encodes with Encoding.Default, so the same encoding decodes it.
                string xml = Encoding.Default.GetString(Convert.FromBase64String((string)post["DATA_LIST"]));
                new XmlDocument().LoadXml(xml);
                string hospital = Path.Combine(folder, (string)post["HOS_ID"]);
                Directory.CreateDirectory(hospital);
                File.WriteAllText(Path.Combine(hospital, post["MSGID"] + ".xml"), xml);
                return "1";
            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject("上傳資料錯誤: " + ex.Message);
            }
        }

        public string GetHIVDRInfo(string body)
        {
            var query = JObject.Parse(body);
            string hospital = Path.Combine(folder, (string)query["HOS_ID"]);
            var ids = Directory.Exists(hospital)
                ? Directory.GetFiles(hospital, "*.xml").Select(Path.GetFileNameWithoutExtension).OrderBy(id => id).ToArray()
                : new string[0];
            return new JObject
            {
                ["HOS_ID"] = query["HOS_ID"],
                ["FUNC_DATE"] = query["FUNC_DATE"],
                ["PRSN_ID"] = query["PRSN_ID"],
                ["PTNT_ID"] = query["PTNT_ID"],
                ["GET_TYPE"] = query["GET_TYPE"],
                ["MSGID"] = new JArray(ids),
                ["COUNT"] = ids.Length
            }.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
