using System;
using ExchangeXML_DLL;

namespace Example
{
    /// <summary>
    /// Example: Example DATA_CODE CSV檔案 prints the Base64 XML that mkXMLCsv returns.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine(new mkXMLClass().mkXMLCsv("", args[0], args[1], ""));
        }
    }
}
