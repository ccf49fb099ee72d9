/*
 * Request body holding the three command-line values; JSON serialization uses the property names
 * kind, code and num as keys.
 */
namespace INVChecker.utils
{
    public class MyHttpParams
    {
        public MyHttpParams(string kind, string code, string num)
        {
            this.kind = kind;
            this.code = code;
            this.num = num;
        }

        public string kind { get; set; }
        public string code { get; set; }
        public string num { get; set; }

    }
}
