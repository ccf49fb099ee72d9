/*
 * Posts the parameters as JSON to the configured endpoint and prints the reply as success;msg on
 * standard output. Each async call is blocked on, so Run finishes before Main returns. Any
 * failure, including a non-200 status or the one-minute timeout, is caught and printed as false;
 * followed by the exception message.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace INVChecker.utils
{
    class NetUtils
    {
        public static void Run(string uri, string exec, MyHttpParams param)
        {
            using (var handler = new HttpClientHandler())
            {
                handler.CookieContainer = new CookieContainer();
                using (var client = new HttpClient(handler))
                {
                    client.BaseAddress = new Uri(uri);
                    try
                    {
                        // Set properties
                        client.Timeout = TimeSpan.FromMinutes(1);
                        client.DefaultRequestHeaders.Add("authorization", "token {api token}");

                        HttpContent content = new StringContent(JsonSerializer.Serialize(param), Encoding.UTF8, "application/json");
                        var msg = client.PostAsync(exec, content).GetAwaiter().GetResult();
                        // Only exactly 200 passes, so other success codes such as 204 also count
                        // as failure.
                        if (msg.StatusCode != HttpStatusCode.OK)
                        {
                            throw new Exception("伺服器未回應");
                        }
                        string json = msg.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        if (json == null)
                        {
                            throw new Exception("伺服器未回應2");
                        }
                        // Property matching is case-sensitive by default, so keys must be success,
                        // msg and code exactly; absent keys keep default values.
                        var rep = JsonSerializer.Deserialize<MyRep>(json);
                        Console.Write("{0};{1}", rep.success, rep.msg);
                    }
                    catch (Exception e)
                    {
                        // WriteLine here, but Write on success, so only error output ends with a
                        // newline.
                        Console.WriteLine("false;{0}", e.Message);
                    }
                }
            }
        }
        
    }
}
