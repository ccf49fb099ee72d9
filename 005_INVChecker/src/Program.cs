/*
 * Checks the arguments and a two-line settings file, then passes the three arguments to
 * NetUtils.Run for posting.
 */
using INVChecker.utils;
using System;
using System.IO;


namespace INVChecker
{
    class Program
    {

        static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Write("false;參數不足");
                return;
            }
            // The path is relative, so it resolves against the working directory; a missing file
            // throws before any output.
            string[] setting = File.ReadAllLines("setting.txt");
            // Line one becomes the base URI and line two the request path; any other line count
            // stops the run.
            if (setting.Length != 2)
            {
                Console.WriteLine("{0};{1}", false, "讀取設定檔異常");
                return;
            }
            MyHttpParams param = new MyHttpParams(args[0], args[1], args[2]);
            NetUtils.Run(setting[0], setting[1], param);
        }
    }
}
