/*
 * Checks that mkXMLClass turns a Big5 CSV, an XmlDocument or an XML string into Base64 XML, and
 * that a missing CSV gives the Base64 of -1.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ExchangeXML_DLL;
using Xunit;

namespace Tests
{
    public class MkXMLClassTests
    {
        static XmlElement Decode(string base64)
        {
            var xml = new XmlDocument();
            // Load reads the decoded bytes as a stream, so it takes the XML's encoding from those
            // bytes.
            xml.Load(new MemoryStream(Convert.FromBase64String(base64)));
            return xml.DocumentElement;
        }

        /// <summary>
        /// xyz expects the TBDR layout, and lam in lower case expects the layout that the
        /// missing-file test names as LAM.
        /// </summary>
        [Theory]
        [InlineData("TBDR", 30, "TBDR001", "Content", "HOSP_ID", "DISSOURCE")]
        [InlineData("xyz", 30, "TBDR001", "Content", "HOSP_ID", "DISSOURCE")]
        [InlineData("HIVPRE", 31, "HIVPRE001", "Content", "HOSP_ID", "SampleCode")]
        [InlineData("lam", 5, "實驗室統計資料", "通報內容", "醫事機構代碼", "檢驗總件數")]
        [InlineData("LAD", 37, "實驗室通報資料", "通報內容", "通報資料流水號", "LOINC代碼")]
        [InlineData("ICD10", 13, "ICD001", "Content", "PNAME", "STATUS")]
        public void MkXMLCsvMakesTheLayoutOfEachCode(string code, int columns, string root, string row, string first, string last)
        {
            string file = Path.GetTempFileName();
            // The quoted first field holds a comma, and columns-1 fields follow it. For 5 columns
            // the line is "臺北,醫院",值1,值2,值3,值4, so the last element must hold 值4.
            string line = "\"臺北,醫院\"," + string.Join(",", Enumerable.Range(1, columns - 1).Select(i => "值" + i));
            // The test expects two rows from these three lines, so the header line 表頭 must not
            // become a row.
            File.WriteAllText(file, "表頭\r\n" + line + "\r\n" + line + "\r\n", Encoding.GetEncoding("Big5"));

            XmlElement xml = Decode(new mkXMLClass().mkXMLCsv("0123456789", code, file, ""));

            Assert.Equal(root, xml.Name);
            Assert.Equal(new[] { row, row }, xml.ChildNodes.Cast<XmlNode>().Select(n => n.Name));
            Assert.Equal("臺北,醫院", xml.FirstChild[first].InnerText);
            Assert.Equal(last, xml.FirstChild.LastChild.Name);
            Assert.Equal("值" + (columns - 1), xml.FirstChild.LastChild.InnerText);
        }

        [Fact]
        public void MkXMLCsvOfAMissingFileGivesMinusOne()
        {
            // LTE= is the Base64 of "-1".
            Assert.Equal("LTE=", new mkXMLClass().mkXMLCsv("0123456789", "LAM", "沒有這個檔.csv", ""));
        }

        [Fact]
        public void MkXMLDocAndMkXMLStrGiveTheXmlInBase64()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<HIVDR001><Content><姓名>王小明</姓名></Content></HIVDR001>");

            Assert.Equal(doc.InnerXml, Decode(new mkXMLClass().mkXMLDoc("0123456789", "HIVDR", doc, "")).OuterXml);
            // PGEvPg== is the Base64 of <a/>.
            Assert.Equal("PGEvPg==", new mkXMLClass().mkXMLStr("0123456789", "HIVDR", "<a/>", ""));
        }
    }
}
