// Stand-in server for the outside servers that the parts call, one file per server:
// FaxServer (myfax.php), CdcExchangeApi, InvoiceService and GmailApi.
// StandInServer PORT FOLDER listens on 127.0.0.1:PORT; FOLDER holds faxjobs.txt, invoices.txt
// and what the servers keep (cdc/, mail/).
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace StandInServer
{
    class Program
    {
        static void Main(string[] args)
        {
            var fax = new FaxServer(Path.Combine(args[1], "faxjobs.txt"));
            var cdc = new CdcExchangeApi(Path.Combine(args[1], "cdc"));
            var invoices = new InvoiceService(Path.Combine(args[1], "invoices.txt"));
            var gmail = new GmailApi(Path.Combine(args[1], "mail"));

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                var context = listener.GetContext();
                var request = context.Request;
                string body = ReadBody(request);
                string path = request.Url.AbsolutePath;
                string contentType = "application/json; charset=utf-8";
                string reply;
                try
                {
                    if (path == "/myfax.php")
                    {
                        contentType = "text/plain; charset=utf-8";
                        reply = fax.Handle(body);
                    }
                    else if (path == "/api/UpExcCdcAPI/")
                        reply = cdc.Upload(body);
                    else if (path == "/api/GetHIVDRInfoAPI")
                        reply = cdc.GetHIVDRInfo(body);
                    else if (path == InvoiceService.Path)
                        reply = invoices.Check(body);
                    else if (Regex.IsMatch(path, "^/gmail/v1/users/[^/]+/messages/send$"))
                        reply = gmail.Send(request.Headers["Authorization"], body);
                    else
                    {
                        context.Response.StatusCode = 404;
                        reply = "not found";
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    context.Response.StatusCode = 401;
                    // Google's own 401 replies carry further fields, such as status; this reply
                    // gives only code and message.
                    reply = "{\"error\":{\"code\":401,\"message\":\"" + ex.Message + "\"}}";
                }
                Console.WriteLine(request.HttpMethod + " " + path + " -> " + context.Response.StatusCode);
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = contentType;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        static string ReadBody(HttpListenerRequest request)
        {
            Stream stream = request.InputStream;
            if (request.Headers["Content-Encoding"] == "gzip")
                stream = new GZipStream(stream, CompressionMode.Decompress);
            using (var reader = new StreamReader(stream, Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
