/*
 * Runs one of two exchanges with a remote HTTP API, picked by the first argument. In HIVDR mode it
 * reads every .xml file in a folder, wraps each one through mkXMLClass into a JSON upload body and
 * posts it. Files the server accepts are renamed. In DLHIVDR mode it posts one query built from
 * the arguments, then appends the JSON reply to result_hivdl.txt and to the log. Exchange must
 * fill the shared instance fields before either path runs. Errors end up in a daily log file
 * through WriteLog.
 */
using System;
using System.Net.Http;
using System.IO;
using System.Xml;
using System.Net;//need for TLS1.2
using System.Security.Cryptography.X509Certificates; //need for TLS1.2
using System.Net.Security; //need for TLS1.2
using System.Text;
using System.Windows.Forms;
using ExchangeXML_DLL;

using Newtonsoft.Json;
namespace hiv
{
    class Program
    {
        /// <summary>
        /// These fields are filled from the arguments by Exchange and read by the upload and
        /// download methods, so Exchange has to run first.
        /// </summary>
        public string Model, HOSP_ID, DomDomain, folderName, FUNC_DATE, PRSN_ID, PTNT_ID, nMSGID;
        /// <summary>
        /// Counts files the server accepted in this run; it is reset in Exchange and raised in
        /// Exchange_pushToSV_XML_Doc.
        /// </summary>
        public int finish_cnt;
        public bool nReturn;

       

        /// <summary>
        /// With no arguments it shows a message box and exits, so Exchange can read args[0] safely.
        /// </summary>
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                MessageBox.Show("參數錯誤！");
                return;
            }

            Program p = new Program();
            p.Exchange(args);
        }


        /// <summary>
        /// HIVDR expects 4 arguments: model, hospital id, server selector and folder. DLHIVDR
        /// expects 6: model, hospital id, selector, date, person id and patient id. A selector of
        /// "1" picks the first address, and any other value picks the second.
        /// </summary>
        public void Exchange(string[] args)
        {
            Model = args[0]; if (Model != "HIVDR" && Model != "DLHIVDR") { MessageBox.Show("模組名稱錯誤！"); return; }

            if (Model == "HIVDR") { if(args.Length != 4) { MessageBox.Show("參數個數錯誤！"); return; } }
            if (Model == "DLHIVDR") { if(args.Length != 6) { MessageBox.Show("參數個數錯誤！"); return; } }

            HOSP_ID = args[1];
            if(args[2] == "1")
            {
                DomDomain = "https://203.0.113.65:50000";
            }
            else
            {
                DomDomain = "https://10.241.219.42:50000";
            }
            // The setting HIV_DOMDOMAIN, where set, replaces the chosen address.
            DomDomain = Environment.GetEnvironmentVariable("HIV_DOMDOMAIN") ?? DomDomain;

            if(Model == "HIVDR")
            {
                folderName = args[3];
            }
            else
            {
                FUNC_DATE = args[3];
                PRSN_ID = args[4];
                PTNT_ID = args[5];
            }
            
            // Exceptions from either path are logged here with up to two levels of inner messages,
            // innermost first, and are not rethrown.
            try
            {
                finish_cnt = 0;
                if (Model == "HIVDR")
                {
                    API_UpLoad();
                }
                else
                {
                    API_DownLoad();
                }
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null && ex.InnerException.InnerException != null)
                {
                    WriteLog("例外 / " + ex.InnerException.InnerException.Message + "  " + ex.InnerException.Message + "  " + ex.Message + " ");
                }
                else if (ex.InnerException != null)
                {
                    WriteLog("例外 / " + ex.InnerException.Message + "  " + ex.Message + " ");
                }
                else
                {
                    WriteLog("例外 / " + ex.Message + " ");
                }
            }
        }

        /// <summary>
        /// Directory.GetFiles throws when the folder is missing, and that exception reaches the
        /// catch in Exchange. nReturn ends true only if at least one file was accepted.
        /// </summary>
        private void API_UpLoad()
        {
            nReturn = false;
            if (Directory.GetFiles(folderName, "*.xml").Length > 0)
            {
                nReturn = Exchange_pushToSV_XML_Doc();
            }
            else
            {
                WriteLog(folderName + "目錄下沒有拋轉的xml檔,請確認!");
                return;
            }

            if (nReturn == true)
            {
                // nMSGID holds the accepted and rejected message ids joined with a trailing comma,
                // for example "a,b,".
                WriteLog(Model + " MSGID: " + nMSGID + " 完成拋轉,共" + finish_cnt + "筆");
            }
            else
            {
                WriteLog("拋轉錯誤,請確認!");
            }
        }

        private void API_DownLoad()
        {
            try
            {
                object HIVDR_json = null;
                string uri = string.Empty;

                // Signature is sent empty and EncodeData as 0.
                HIVDR_json = new GetHIVDRInfoAPI()
                {
                    HOS_ID = HOSP_ID,
                    FUNC_DATE = FUNC_DATE,
                    PRSN_ID = PRSN_ID,
                    PTNT_ID = PTNT_ID,
                    GET_TYPE = Model,
                    Signature = "",
                    EncodeData = 0
                };
                uri = DomDomain + "/api/GetHIVDRInfoAPI";
                string response = PostProduct(uri, JsonConvert.SerializeObject(HIVDR_json));
                // The parsed object is discarded. The parse still throws on a non-JSON reply, so
                // such a reply is logged by the catch below and never written to result_hivdl.txt.
                Newtonsoft.Json.Linq.JObject.Parse(response);

                StreamWriter sw = File.AppendText(AppDomain.CurrentDomain.BaseDirectory + "\\result_hivdl.txt");
                sw.WriteLine(response);
                sw.Close();
                WriteLog(response);
            }
            catch (Exception ex)
            {
                // Errors are handled here, so a failed download never reaches the catch in
                // Exchange.
                if (ex.InnerException != null)
                {
                    WriteLog(ex.Message + "\r\n" + ex.InnerException.Message);
                }
                else
                {
                    WriteLog(ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns true when at least one file in the folder was accepted during this call.
        /// </summary>
        public bool Exchange_pushToSV_XML_Doc()
        {
            nMSGID = "";
            foreach (String fi in Directory.EnumerateFiles(folderName, "*.xml"))
            {
                // The file-time tick count is both the message id and the suffix of the renamed
                // file, for example name.xml.<ticks>, which no longer ends in .xml.
                string tempKey = DateTime.Now.ToFileTime().ToString();
                XmlDocument xml_doc = new XmlDocument();
                // If a listed file has vanished, the whole run stops with false and later files
                // are not sent.
                if (!File.Exists(fi))
                {
                    Console.WriteLine("xml檔案不存在");
                    return false;
                }
                xml_doc.Load(fi);
                // The loaded document is wrapped with the hospital id and model, and the resulting
                // string goes into DATA_LIST.
                string Mixxml_doc  = new mkXMLClass().mkXMLDoc(HOSP_ID, Model, xml_doc, "");
                var _cType = new ExcCdcPostDataApiModel()
                {
                    MSGID = tempKey,
                    TIME = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"),
                    DATA_TYPE = Model,
                    HOS_ID = HOSP_ID
                };
                nMSGID += _cType.MSGID+",";
                _cType.DATA_LIST = Mixxml_doc;
                string sendData = JsonConvert.SerializeObject(_cType);
                string endpointUrl = "/api/UpExcCdcAPI/";
                // The reply body is parsed as JSON, and only a value that prints as exactly "1"
                // counts as accepted. Any other reply, an empty or non-JSON one as its plain text,
                // is logged and the file stays in place.
                string reply = PostProduct(DomDomain + endpointUrl, sendData);
                object result;
                try { result = JsonConvert.DeserializeObject(reply) ?? reply; } catch (JsonException) { result = reply; }
                // Replies 1 and "1" both print as "1" and are accepted; a reply such as {"a":1}
                // prints as an object and is rejected.
                if (result.ToString() == "1")
                {
                    File.Move(fi, fi + '.' + tempKey);
                    Console.WriteLine(result);
                    finish_cnt++;
                }
                else
                {
                    WriteLog("API介接回傳錯誤訊息： " + result.ToString());
                }
            }

            if (finish_cnt != 0) { return true; } else { return false; }
        }

        #region 通用

        /// <summary>
        /// This is the upload body; property names become JSON keys exactly as written.
        /// </summary>
        public class ExcCdcPostDataApiModel
        {
            public string MSGID { get; set; }
            public string TIME { get; set; }
            public string DATA_TYPE { get; set; }
            public string DATA_LIST { get; set; }
            public string HOS_ID { get; set; }
        }

        /// <summary>
        /// This is the query body posted by API_DownLoad.
        /// </summary>
        public class GetHIVDRInfoAPI
        {
            public string HOS_ID { get; set; }
            public string FUNC_DATE { get; set; }
            public string PRSN_ID { get; set; }
            public string PTNT_ID { get; set; }
            public string GET_TYPE { get; set; }
            public string Signature { get; set; }
            public Int32 EncodeData { get; set; }
        }

        #region post restful api
        /// <summary>
        /// The post blocks on .Result, so a failure surfaces as an AggregateException wrapping the
        /// real error, which is why the callers log inner messages. The status code is not checked,
        /// and an error page's body comes back as ordinary text.
        /// </summary>
        public string PostProduct(string URL, string param)
        {
            HttpContent httpContent = new StringContent(param, Encoding.UTF8, "application/json");

            // This is a process-wide setting, applied again before every post.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12; //需要TLS1.2

            // The content, the client with its connections, and the response are released after
            // each post.
            using (httpContent)
            using (var client = new HttpClient())
            using (var result = client.PostAsync(URL, httpContent).Result)
            {
                return result.Content.ReadAsStringAsync().Result;
            }
        }
        #endregion
        #endregion

        #region 檔案處理
        /// <summary>
        /// There is one log file per local day under a Log folder beside the executable; the folder
        /// and file are created when missing.
        /// </summary>
        public static void WriteLog(string message)
        {
            string filePath = AppDomain.CurrentDomain.BaseDirectory + "\\Log\\";
            string fileName = filePath + DateTime.Now.ToString("yyyyMMdd") + ".log";
            if (!Directory.Exists(filePath)) { Directory.CreateDirectory(filePath); }
            if (!File.Exists(fileName)) { File.Create(fileName).Close(); }
            //檔案內容為追加後面行數
            using (StreamWriter w = File.AppendText(fileName))
            {
                Log(message, w);
            }
        }

        /// <summary>
        /// Each entry is a header with time and date, followed by the message and a dashed
        /// separator.
        /// </summary>
        private static void Log(string logMessage, TextWriter w)
        {
            w.Write("\r\nLog Entry : ");
            w.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(),
                DateTime.Now.ToLongDateString());
            w.WriteLine("  :");
            w.WriteLine("  :{0}", logMessage);
            w.WriteLine("-------------------------------");
        }
        #endregion
    }
}
