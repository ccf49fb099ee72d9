/*
 * Turns hospital report data into Base64 text for a COM caller. mkXMLDoc and mkXMLStr only
 * re-encode an XML document or string that already exists. mkXMLCsv reads a Big5 CSV file, picks a
 * builder by report code, and Base64-encodes the Big5 bytes of the XML that the builder returns.
 * Each builder skips the CSV header, splits every remaining line with SplitCsvLine, and copies the
 * fields by position into one of the nested record classes. It then serializes the list with
 * XmlSerializer and renames the generated root and item elements by string replacement, so the
 * property names and their order decide the element names and order in the XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace ExchangeXML_DLL
{
    /// <summary>
    /// These attributes expose the class to COM under the given ProgId and GUID.
    /// ClassInterfaceType.None tells the interop layer not to generate a class interface for it.
    /// The nested record types below are public and have implicit parameterless constructors, which
    /// XmlSerializer needs in order to build serializers for lists of them.
    /// </summary>
    [ProgId("mkXMLClass.bt"), GuidAttribute("187E5D65-9FE3-41B5-9546-FB3756C77406"),
     ClassInterfaceAttribute(ClassInterfaceType.None),
     ComVisibleAttribute(true)]    
    public class mkXMLClass
    {
        /// <summary>
        /// Record for one TBDR CSV row, filled by mkXMLCsv_TBDR, which also handles the default
        /// branch of mkXMLCsv. The first thirty properties, HOSP_ID through DISSOURCE, take the CSV
        /// columns in the same order. XmlSerializer writes each non-null property as a child
        /// element named after the property, in the order the properties are declared. Renaming or
        /// reordering a property here therefore changes the XML that is sent out.
        /// </summary>
        public class lab_tbdrdailyreport {
            private string _HOSP_ID;
            private string _ID;
            private string _FUNC_DATE;
            private string _HospitalId;
            private string _Weight;
            private string _TranInHospId;
            private string _CureItemN01;
            private string _CureItemN02;
            private string _CureItemN03;
            private string _CureItemN04;
            private string _Icd10Cm1;
            private string _Icd10Cm2;
            private string _Icd10Cm3;
            private string _Icd10Cm4;
            private string _Icd10Cm5;
            private string _PrsnId;
            private string _CaseStatus;
            private string _CaseInDate;
            private string _CaseOutDate;
            private string _DrugNo;
            private string _DrugUse;
            private string _TotalQ;
            private string _DrugPath;
            private string _DrugDay;

            /// <summary>
            /// These three fields sit between the drug columns and Hosp_SEQ_NO. They are read from
            /// CSV indexes 24 to 26, so moving them would break the positional mapping in the
            /// builder.
            /// </summary>
            private string _OrderSeqNo;
            private string _LabReportDate;
            private string _ResultMemo;

            private string _Hosp_SEQ_NO;
            private string _FUNC_TYPE;
            private string _DISSOURCE;
            /// <summary>
            /// mkXMLCsv_TBDR never sets _VERSION, so it stays null and XmlSerializer leaves its
            /// element out of each row. If a caller does set it, the byte array is written as
            /// Base64 text inside a VERSION element.
            /// </summary>
            private byte[] _VERSION;


            public string HOSP_ID
            {
                get { return _HOSP_ID;}
                set { _HOSP_ID = value;}
            }

            public string ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            public string FUNC_DATE
            {
                get { return _FUNC_DATE; }
                set { _FUNC_DATE = value; }
            }

            public string HospitalId
            {
                get { return _HospitalId; }
                set { _HospitalId = value; }
            }

            public string Weight
            {
                get { return _Weight; }
                set { _Weight = value; }
            }

            public string TranInHospId
            {
                get { return _TranInHospId; }
                set { _TranInHospId = value; }
            }

            public string CureItemN01
            {
                get { return _CureItemN01; }
                set { _CureItemN01 = value; }
            }

            public string CureItemN02
            {
                get { return _CureItemN02; }
                set { _CureItemN02 = value; }
            }

            public string CureItemN03
            {
                get { return _CureItemN03; }
                set { _CureItemN03 = value; }
            }

            public string CureItemN04
            {
                get { return _CureItemN04; }
                set { _CureItemN04 = value; }
            }

            public string Icd10Cm1
            {
                get { return _Icd10Cm1; }
                set { _Icd10Cm1 = value; }
            }

            public string Icd10Cm2
            {
                get { return _Icd10Cm2; }
                set { _Icd10Cm2 = value; }
            }

            public string Icd10Cm3
            {
                get { return _Icd10Cm3; }
                set { _Icd10Cm3 = value; }
            }

            public string Icd10Cm4
            {
                get { return _Icd10Cm4; }
                set { _Icd10Cm4 = value; }
            }

            public string Icd10Cm5
            {
                get { return _Icd10Cm5; }
                set { _Icd10Cm5 = value; }
            }

            public string PrsnId
            {
                get { return _PrsnId; }
                set { _PrsnId = value; }
            }

            public string CaseStatus
            {
                get { return _CaseStatus; }
                set { _CaseStatus = value; }
            }

            public string CaseInDate
            {
                get { return _CaseInDate; }
                set { _CaseInDate = value; }
            }

            public string CaseOutDate
            {
                get { return _CaseOutDate; }
                set { _CaseOutDate = value; }
            }

            public string DrugNo
            {
                get { return _DrugNo; }
                set { _DrugNo = value; }
            }

            public string DrugUse
            {
                get { return _DrugUse; }
                set { _DrugUse = value; }
            }

            public string TotalQ
            {
                get { return _TotalQ; }
                set { _TotalQ = value; }
            }

            public string DrugPath
            {
                get { return _DrugPath; }
                set { _DrugPath = value; }
            }

            public string DrugDay
            {
                get { return _DrugDay; }
                set { _DrugDay = value; }
            }

            public string OrderSeqNo
            {
                get { return _OrderSeqNo; }
                set { _OrderSeqNo = value; }
            }

            public string LabReportDate
            {
                get { return _LabReportDate; }
                set { _LabReportDate = value; }
            }

            public string ResultMemo
            {
                get { return _ResultMemo; }
                set { _ResultMemo = value; }
            }

            public string Hosp_SEQ_NO
            {
                get { return _Hosp_SEQ_NO; }
                set { _Hosp_SEQ_NO = value; }
            }

            public string FUNC_TYPE
            {
                get { return _FUNC_TYPE; }
                set { _FUNC_TYPE = value; }
            }

            public string DISSOURCE
            {
                get { return _DISSOURCE; }
                set { _DISSOURCE = value; }
            }

            public byte[] VERSION
            {
                get { return _VERSION; }

                set { _VERSION = value; }
            }
        }

        /// <summary>
        /// Row record for the HIVPRE CSV layout. It repeats the thirty members of
        /// lab_tbdrdailyreport in the same order and adds SampleCode, so mkXMLCsv_HIVPRE reads
        /// thirty-one columns per line. Keeping the property order equal to the column order also
        /// keeps the XML element order equal to the CSV column order.
        /// </summary>
        public class lab_hivpredailyreport
        {
            private string _HOSP_ID;
            private string _ID;
            private string _FUNC_DATE;
            private string _HospitalId;
            private string _Weight;
            private string _TranInHospId;
            private string _CureItemN01;
            private string _CureItemN02;
            private string _CureItemN03;
            private string _CureItemN04;
            private string _Icd10Cm1;
            private string _Icd10Cm2;
            private string _Icd10Cm3;
            private string _Icd10Cm4;
            private string _Icd10Cm5;
            private string _PrsnId;
            private string _CaseStatus;
            private string _CaseInDate;
            private string _CaseOutDate;
            private string _DrugNo;
            private string _DrugUse;
            private string _TotalQ;
            private string _DrugPath;
            private string _DrugDay;

            private string _OrderSeqNo;
            private string _LabReportDate;
            private string _ResultMemo;

            private string _Hosp_SEQ_NO;
            private string _FUNC_TYPE;
            private string _DISSOURCE;
            /// <summary>
            /// As in the TBDR record, the HIVPRE builder never assigns VERSION, so while it is null
            /// the serialized rows have no VERSION element.
            /// </summary>
            private byte[] _VERSION;

            private string _SampleCode;          


            public string HOSP_ID
            {
                get { return _HOSP_ID; }
                set { _HOSP_ID = value; }
            }

            public string ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            public string FUNC_DATE
            {
                get { return _FUNC_DATE; }
                set { _FUNC_DATE = value; }
            }

            public string HospitalId
            {
                get { return _HospitalId; }
                set { _HospitalId = value; }
            }

            public string Weight
            {
                get { return _Weight; }
                set { _Weight = value; }
            }

            public string TranInHospId
            {
                get { return _TranInHospId; }
                set { _TranInHospId = value; }
            }

            public string CureItemN01
            {
                get { return _CureItemN01; }
                set { _CureItemN01 = value; }
            }

            public string CureItemN02
            {
                get { return _CureItemN02; }
                set { _CureItemN02 = value; }
            }

            public string CureItemN03
            {
                get { return _CureItemN03; }
                set { _CureItemN03 = value; }
            }

            public string CureItemN04
            {
                get { return _CureItemN04; }
                set { _CureItemN04 = value; }
            }

            public string Icd10Cm1
            {
                get { return _Icd10Cm1; }
                set { _Icd10Cm1 = value; }
            }

            public string Icd10Cm2
            {
                get { return _Icd10Cm2; }
                set { _Icd10Cm2 = value; }
            }

            public string Icd10Cm3
            {
                get { return _Icd10Cm3; }
                set { _Icd10Cm3 = value; }
            }

            public string Icd10Cm4
            {
                get { return _Icd10Cm4; }
                set { _Icd10Cm4 = value; }
            }

            public string Icd10Cm5
            {
                get { return _Icd10Cm5; }
                set { _Icd10Cm5 = value; }
            }

            public string PrsnId
            {
                get { return _PrsnId; }
                set { _PrsnId = value; }
            }

            public string CaseStatus
            {
                get { return _CaseStatus; }
                set { _CaseStatus = value; }
            }

            public string CaseInDate
            {
                get { return _CaseInDate; }
                set { _CaseInDate = value; }
            }

            public string CaseOutDate
            {
                get { return _CaseOutDate; }
                set { _CaseOutDate = value; }
            }

            public string DrugNo
            {
                get { return _DrugNo; }
                set { _DrugNo = value; }
            }

            public string DrugUse
            {
                get { return _DrugUse; }
                set { _DrugUse = value; }
            }

            public string TotalQ
            {
                get { return _TotalQ; }
                set { _TotalQ = value; }
            }

            public string DrugPath
            {
                get { return _DrugPath; }
                set { _DrugPath = value; }
            }

            public string DrugDay
            {
                get { return _DrugDay; }
                set { _DrugDay = value; }
            }

            public string OrderSeqNo
            {
                get { return _OrderSeqNo; }
                set { _OrderSeqNo = value; }
            }

            public string LabReportDate
            {
                get { return _LabReportDate; }
                set { _LabReportDate = value; }
            }

            public string ResultMemo
            {
                get { return _ResultMemo; }
                set { _ResultMemo = value; }
            }

            public string Hosp_SEQ_NO
            {
                get { return _Hosp_SEQ_NO; }
                set { _Hosp_SEQ_NO = value; }
            }

            public string FUNC_TYPE
            {
                get { return _FUNC_TYPE; }
                set { _FUNC_TYPE = value; }
            }

            public string DISSOURCE
            {
                get { return _DISSOURCE; }
                set { _DISSOURCE = value; }
            }

            public byte[] VERSION
            {
                get { return _VERSION; }
                set { _VERSION = value; }
            }

            /// <summary>
            /// SampleCode is filled from the thirty-first column, index 30, right after DISSOURCE.
            /// Because it is declared last, its element comes last in each row.
            /// </summary>
            public string SampleCode
            {
                get { return _SampleCode; }
                set { _SampleCode = value; }
            }
        }


        /// <summary>
        /// Has the same thirty-one members as lab_hivpredailyreport in the same order, ending with
        /// SampleCode. If serialized, its element names would be these property names, as with the
        /// other records.
        /// </summary>
        public class lab_semardailyreport
        {
            private string _HOSP_ID;
            private string _ID;
            private string _FUNC_DATE;
            private string _HospitalId;
            private string _Weight;
            private string _TranInHospId;
            private string _CureItemN01;
            private string _CureItemN02;
            private string _CureItemN03;
            private string _CureItemN04;
            private string _Icd10Cm1;
            private string _Icd10Cm2;
            private string _Icd10Cm3;
            private string _Icd10Cm4;
            private string _Icd10Cm5;
            private string _PrsnId;
            private string _CaseStatus;
            private string _CaseInDate;
            private string _CaseOutDate;
            private string _DrugNo;
            private string _DrugUse;
            private string _TotalQ;
            private string _DrugPath;
            private string _DrugDay;

            private string _OrderSeqNo;
            private string _LabReportDate;
            private string _ResultMemo;

            private string _Hosp_SEQ_NO;
            private string _FUNC_TYPE;
            private string _DISSOURCE;
            private byte[] _VERSION;

            private string _SampleCode;

            public string HOSP_ID
            {
                get { return _HOSP_ID; }
                set { _HOSP_ID = value; }
            }

            public string ID
            {
                get { return _ID; }
                set { _ID = value; }
            }

            public string FUNC_DATE
            {
                get { return _FUNC_DATE; }
                set { _FUNC_DATE = value; }
            }

            public string HospitalId
            {
                get { return _HospitalId; }
                set { _HospitalId = value; }
            }

            public string Weight
            {
                get { return _Weight; }
                set { _Weight = value; }
            }

            public string TranInHospId
            {
                get { return _TranInHospId; }
                set { _TranInHospId = value; }
            }

            public string CureItemN01
            {
                get { return _CureItemN01; }
                set { _CureItemN01 = value; }
            }

            public string CureItemN02
            {
                get { return _CureItemN02; }
                set { _CureItemN02 = value; }
            }

            public string CureItemN03
            {
                get { return _CureItemN03; }
                set { _CureItemN03 = value; }
            }

            public string CureItemN04
            {
                get { return _CureItemN04; }
                set { _CureItemN04 = value; }
            }

            public string Icd10Cm1
            {
                get { return _Icd10Cm1; }
                set { _Icd10Cm1 = value; }
            }

            public string Icd10Cm2
            {
                get { return _Icd10Cm2; }
                set { _Icd10Cm2 = value; }
            }

            public string Icd10Cm3
            {
                get { return _Icd10Cm3; }
                set { _Icd10Cm3 = value; }
            }

            public string Icd10Cm4
            {
                get { return _Icd10Cm4; }
                set { _Icd10Cm4 = value; }
            }

            public string Icd10Cm5
            {
                get { return _Icd10Cm5; }
                set { _Icd10Cm5 = value; }
            }

            public string PrsnId
            {
                get { return _PrsnId; }
                set { _PrsnId = value; }
            }

            public string CaseStatus
            {
                get { return _CaseStatus; }
                set { _CaseStatus = value; }
            }

            public string CaseInDate
            {
                get { return _CaseInDate; }
                set { _CaseInDate = value; }
            }

            public string CaseOutDate
            {
                get { return _CaseOutDate; }
                set { _CaseOutDate = value; }
            }

            public string DrugNo
            {
                get { return _DrugNo; }
                set { _DrugNo = value; }
            }

            public string DrugUse
            {
                get { return _DrugUse; }
                set { _DrugUse = value; }
            }

            public string TotalQ
            {
                get { return _TotalQ; }
                set { _TotalQ = value; }
            }

            public string DrugPath
            {
                get { return _DrugPath; }
                set { _DrugPath = value; }
            }

            public string DrugDay
            {
                get { return _DrugDay; }
                set { _DrugDay = value; }
            }

            public string OrderSeqNo
            {
                get { return _OrderSeqNo; }
                set { _OrderSeqNo = value; }
            }

            public string LabReportDate
            {
                get { return _LabReportDate; }
                set { _LabReportDate = value; }
            }

            public string ResultMemo
            {
                get { return _ResultMemo; }
                set { _ResultMemo = value; }
            }

            public string Hosp_SEQ_NO
            {
                get { return _Hosp_SEQ_NO; }
                set { _Hosp_SEQ_NO = value; }
            }

            public string FUNC_TYPE
            {
                get { return _FUNC_TYPE; }
                set { _FUNC_TYPE = value; }
            }

            public string DISSOURCE
            {
                get { return _DISSOURCE; }
                set { _DISSOURCE = value; }
            }

            public byte[] VERSION
            {
                get { return _VERSION; }
                set { _VERSION = value; }
            }

            public string SampleCode
            {
                get { return _SampleCode; }
                set { _SampleCode = value; }
            }
        }

        /// <summary>
        /// Row record for the LAM layout: five string columns, read in declaration order by
        /// mkXMLCsv_LAM. XmlSerializer uses the Chinese property names unchanged as element names,
        /// which XML allows because names may contain CJK characters. Renaming a property here
        /// renames the element in the output.
        /// </summary>
        public class lab_lamdailyreport {
            private string _醫事機構代碼;
            private string _檢體收件日期;
            private string _健保批價碼;
            private string _檢體種類;
            private string _檢驗總件數;

            public string 醫事機構代碼
            {
                get { return _醫事機構代碼; }
                set { _醫事機構代碼 = value; }
            }

            public string 檢體收件日期
            {
                get { return _檢體收件日期; }
                set { _檢體收件日期 = value; }
            }

            public string 健保批價碼
            {
                get { return _健保批價碼; }
                set { _健保批價碼 = value; }
            }

            public string 檢體種類
            {
                get { return _檢體種類; }
                set { _檢體種類 = value; }
            }

            public string 檢驗總件數
            {
                get { return _檢驗總件數; }
                set { _檢驗總件數 = value; }
            }
        }

        /// <summary>
        /// Row record for the LAD layout, with thirty-seven string columns read in exactly this
        /// order by mkXMLCsv_LAD. As in the LAM record, the Chinese property names become the XML
        /// element names, so both the names and their order are part of the output format.
        /// Inserting a property in the middle shifts every later element and must be matched by an
        /// extra column in the CSV reader.
        /// </summary>
        public class lab_laddailyreport
        {
            private string _通報資料流水號;
            private string _資料傳輸日期時間;
            private string _醫事機構代碼;
            private string _病歷號;
            private string _姓名;
            private string _國民身分證字號;
            private string _性別;
            private string _出生年;
            private string _病患手機號碼;
            private string _病患公司電話;
            private string _病患住宅電話;
            private string _通訊地縣市鄉鎮;
            private string _就醫日期時間;
            private string _就醫類型;
            private string _診斷代碼1;
            private string _診斷代碼2;
            private string _診斷代碼3;
            private string _診斷代碼4;
            private string _診斷代碼5;
            private string _檢驗開立日期時間;
            private string _院內檢驗唯一序號;
            private string _檢驗項目名稱;
            private string _檢體收件日期時間;
            private string _健保批價碼;
            private string _檢體種類;
            private string _檢驗方法;
            private string _測量單位;
            private string _檢驗報告日期時間;
            private string _檢驗結果;
            private string _抗藥性檢測結果;
            private string _檢驗參考值;
            private string _判讀後的檢驗結果;
            private string _備註;
            private string _LOINC檢驗時間屬性;
            private string _LOINC測量單位屬性;
            private string _LOINC檢驗單位屬性;
            private string _LOINC代碼;

            public string 通報資料流水號
            {
                get { return _通報資料流水號; }
                set { _通報資料流水號 = value; }
            }

            public string 資料傳輸日期時間
            {
                get { return _資料傳輸日期時間; }
                set { _資料傳輸日期時間 = value; }
            }

            public string 醫事機構代碼
            {
                get { return _醫事機構代碼; }
                set { _醫事機構代碼 = value; }
            }

            public string 病歷號
            {
                get { return _病歷號; }
                set { _病歷號 = value; }
            }

            public string 姓名
            {
                get { return _姓名; }
                set { _姓名 = value; }
            }

            public string 國民身分證字號
            {
                get { return _國民身分證字號; }
                set { _國民身分證字號 = value; }
            }

            public string 性別
            {
                get { return _性別; }
                set { _性別 = value; }
            }

            public string 出生年
            {
                get { return _出生年; }
                set { _出生年 = value; }
            }

            public string 病患手機號碼
            {
                get { return _病患手機號碼; }
                set { _病患手機號碼 = value; }
            }

            public string 病患公司電話
            {
                get { return _病患公司電話; }
                set { _病患公司電話 = value; }
            }

            public string 病患住宅電話
            {
                get { return _病患住宅電話; }
                set { _病患住宅電話 = value; }
            }

            public string 通訊地縣市鄉鎮
            {
                get { return _通訊地縣市鄉鎮; }
                set { _通訊地縣市鄉鎮 = value; }
            }

            public string 就醫日期時間
            {
                get { return _就醫日期時間; }
                set { _就醫日期時間 = value; }
            }

            public string 就醫類型
            {
                get { return _就醫類型; }
                set { _就醫類型 = value; }
            }

            public string 診斷代碼1
            {
                get { return _診斷代碼1; }
                set { _診斷代碼1 = value; }
            }

            public string 診斷代碼2
            {
                get { return _診斷代碼2; }
                set { _診斷代碼2 = value; }
            }

            public string 診斷代碼3
            {
                get { return _診斷代碼3; }
                set { _診斷代碼3 = value; }
            }

            public string 診斷代碼4
            {
                get { return _診斷代碼4; }
                set { _診斷代碼4 = value; }
            }

            public string 診斷代碼5
            {
                get { return _診斷代碼5; }
                set { _診斷代碼5 = value; }
            }

            public string 檢驗開立日期時間
            {
                get { return _檢驗開立日期時間; }
                set { _檢驗開立日期時間 = value; }
            }

            public string 院內檢驗唯一序號
            {
                get { return _院內檢驗唯一序號; }
                set { _院內檢驗唯一序號 = value; }
            }

            public string 檢驗項目名稱
            {
                get { return _檢驗項目名稱; }
                set { _檢驗項目名稱 = value; }
            }

            public string 檢體收件日期時間
            {
                get { return _檢體收件日期時間; }
                set { _檢體收件日期時間 = value; }
            }

            public string 健保批價碼
            {
                get { return _健保批價碼; }
                set { _健保批價碼 = value; }
            }

            public string 檢體種類
            {
                get { return _檢體種類; }
                set { _檢體種類 = value; }
            }

            public string 檢驗方法
            {
                get { return _檢驗方法; }
                set { _檢驗方法 = value; }
            }

            public string 測量單位
            {
                get { return _測量單位; }
                set { _測量單位 = value; }
            }

            public string 檢驗報告日期時間
            {
                get { return _檢驗報告日期時間; }
                set { _檢驗報告日期時間 = value; }
            }

            public string 檢驗結果
            {
                get { return _檢驗結果; }
                set { _檢驗結果 = value; }
            }

            public string 抗藥性檢測結果
            {
                get { return _抗藥性檢測結果; }
                set { _抗藥性檢測結果 = value; }
            }

            public string 檢驗參考值
            {
                get { return _檢驗參考值; }
                set { _檢驗參考值 = value; }
            }

            public string 判讀後的檢驗結果
            {
                get { return _判讀後的檢驗結果; }
                set { _判讀後的檢驗結果 = value; }
            }

            public string 備註
            {
                get { return _備註; }
                set { _備註 = value; }
            }

            public string LOINC檢驗時間屬性
            {
                get { return _LOINC檢驗時間屬性; }
                set { _LOINC檢驗時間屬性 = value; }
            }

            public string LOINC測量單位屬性
            {
                get { return _LOINC測量單位屬性; }
                set { _LOINC測量單位屬性 = value; }
            }

            public string LOINC檢驗單位屬性
            {
                get { return _LOINC檢驗單位屬性; }
                set { _LOINC檢驗單位屬性 = value; }
            }

            public string LOINC代碼
            {
                get { return _LOINC代碼; }
                set { _LOINC代碼 = value; }
            }
        }

        /// <summary>
        /// Row record for the ICD10 layout, with fourteen properties. They are serialized in
        /// declaration order inside each Content element under the ICD001 root.
        /// </summary>
        public class lab_icd10dailyreport
        {
            /// <summary>
            /// _HOSP_ID is declared first, so whenever it holds a value its element is the first
            /// child of the row.
            /// </summary>
            private string _HOSP_ID;
            private string _PNAME;
            private string _PID;
            private string _BIRTHDAY;
            private string _SEX;
            private string _ADMIT_TIME;
            private string _SUBJECT;
            private string _ICD101;
            private string _ICD102;
            private string _ICD103;
            private string _ICD104;
            private string _ACCESS_CATEGORY;
            private string _TEMPERATURE;
            private string _STATUS;          


            public string HOSP_ID
            {
                get { return _HOSP_ID; }
                set { _HOSP_ID = value; }
            }

            public string PNAME
            {
                get { return _PNAME; }
                set { _PNAME = value; }
            }

            public string PID
            {
                get { return _PID; }
                set { _PID = value; }
            }

            public string BIRTHDAY
            {
                get { return _BIRTHDAY; }
                set { _BIRTHDAY = value; }
            }

            public string SEX
            {
                get { return _SEX; }
                set { _SEX = value; }
            }

            public string ADMIT_TIME
            {
                get { return _ADMIT_TIME; }
                set { _ADMIT_TIME = value; }
            }

            public string SUBJECT
            {
                get { return _SUBJECT; }
                set { _SUBJECT = value; }
            }

            public string ICD101
            {
                get { return _ICD101; }
                set { _ICD101 = value; }
            }

            public string ICD102
            {
                get { return _ICD102; }
                set { _ICD102 = value; }
            }

            public string ICD103
            {
                get { return _ICD103; }
                set { _ICD103 = value; }
            }

            public string ICD104
            {
                get { return _ICD104; }
                set { _ICD104 = value; }
            }

            public string ACCESS_CATEGORY
            {
                get { return _ACCESS_CATEGORY; }
                set { _ACCESS_CATEGORY = value; }
            }

            public string TEMPERATURE
            {
                get { return _TEMPERATURE; }
                set { _TEMPERATURE = value; }
            }

            public string STATUS
            {
                get { return _STATUS; }
                set { _STATUS = value; }
            }
        }


        /// <summary>
        /// Returns the Base64 form of DATA_doc.InnerXml after encoding it with Encoding.Default. No
        /// XML is built or checked here; the document text is passed through as it is. A null
        /// DATA_doc throws NullReferenceException when InnerXml is read.
        /// </summary>
        public string mkXMLDoc(string HOS_ID, string DATA_CODE, XmlDocument DATA_doc, string MARK)
        {
            String rtnStr = "";
            // On .NET Framework, Encoding.Default is the machine's ANSI code page. The same
            // document can therefore give different bytes on machines with different settings, and
            // characters outside that code page cannot be carried unchanged. This differs from
            // mkXMLCsv, which names Big5 explicitly. Example: the text "ab" gives the bytes 0x61
            // 0x62 and the result "YWI=".
            byte[] bytes = System.Text.Encoding.Default.GetBytes(DATA_doc.InnerXml);
            rtnStr = Convert.ToBase64String(bytes);
            return rtnStr;
        }
        /// <summary>
        /// Does the same conversion as mkXMLDoc, but for a ready string: it takes the
        /// Encoding.Default bytes of DATA_str and Base64-encodes them. An empty string gives zero
        /// bytes and so an empty result. A null DATA_str makes GetBytes throw
        /// ArgumentNullException.
        /// </summary>
        public string mkXMLStr(string HOS_ID, string DATA_CODE, string DATA_str, string MARK)
        {
            String rtnStr = "";
            byte[] bytes = System.Text.Encoding.Default.GetBytes(DATA_str);
            rtnStr = Convert.ToBase64String(bytes);
            return rtnStr;
        }
        
        /// <summary>
        /// Entry point for CSV input. DATA_file is the path to a Big5 CSV file with one header
        /// line, and DATA_CODE picks the builder. The builder's XML text is encoded to Big5 and
        /// returned as Base64. When the file does not exist, the builder returns the text "-1",
        /// which is still encoded: the bytes 0x2D 0x31 become "LTE=", so the caller must compare
        /// against that rather than "-1". Exceptions from a builder, such as one thrown by a short
        /// CSV line, are not caught here.
        /// </summary>
        public string mkXMLCsv(string HOS_ID, string DATA_CODE, string DATA_file, string MARK)
        {
            String rtnStr = "";
            // Upper-casing lets "tbdr" and "Tbdr" both reach the TBDR case. The upper-cased value
            // is also what the builders receive as DATA_CODE. A null DATA_CODE throws
            // NullReferenceException at this call.
            DATA_CODE = DATA_CODE.ToUpper();
            switch (DATA_CODE)
            {
                case "TBDR":
                    rtnStr = mkXMLCsv_TBDR(HOS_ID, DATA_CODE, DATA_file, MARK);
                    break;
                case "HIVPRE":
                    rtnStr = mkXMLCsv_HIVPRE(HOS_ID, DATA_CODE, DATA_file, MARK);
                    break;
                case "LAM":
                    rtnStr = mkXMLCsv_LAM(HOS_ID, DATA_CODE, DATA_file, MARK);
                    break;
                case "LAD":
                    rtnStr = mkXMLCsv_LAD(HOS_ID, DATA_CODE, DATA_file, MARK);
                    break;
                case "ICD10":
                    rtnStr = mkXMLCsv_ICD10(HOS_ID, DATA_CODE, DATA_file, MARK);
                    break;
                // Any other code, including an empty string, is handled by the TBDR builder, which
                // still names the root TBDR001.
                default:
                    rtnStr = mkXMLCsv_TBDR(HOS_ID, DATA_CODE, DATA_file, MARK);
                    break;
            }


            // The inner builders return a .NET string decoded from Big5. Re-encoding it as Big5
            // makes the final bytes match the declared "Big5" whatever the system code page.
            byte[] bytes = System.Text.Encoding.GetEncoding("Big5").GetBytes(rtnStr);
            // Base64 carries the Big5 bytes as plain ASCII text. To recover the XML, the caller
            // decodes the Base64 and then reads the bytes as Big5.
            rtnStr = Convert.ToBase64String(bytes);
            return rtnStr;
        }

        /// <summary>
        /// Splits one CSV line on the commas outside double quotes and drops the quotes.
        /// </summary>
        private static string[] SplitCsvLine(string cline)
        {
            // Example: the line a,"b,c",d splits at the first comma, whose remainder holds two
            // quotes, and at the last comma, whose remainder holds none. It does not split at the
            // middle comma, whose remainder holds one quote. Removing the quotes then gives a, b,c
            // and d. A doubled quote inside a field is dropped along with the others. An empty
            // line yields one empty field, and a trailing comma yields a trailing empty field.
            return Array.ConvertAll(System.Text.RegularExpressions.Regex.Split(cline, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)"), field => field.Replace("\"", ""));
        }

        /// <summary>
        /// Builds TBDR XML from a Big5 CSV file: every line after the header becomes one
        /// lab_tbdrdailyreport. The list is serialized to a Big5-decoded string whose root is
        /// TBDR001 and whose rows are Content elements. A missing file gives the string "-1" and a
        /// console message instead of XML. An empty or header-only file gives a root element with
        /// no children.
        /// </summary>
        private string mkXMLCsv_TBDR(string HOS_ID, string DATA_CODE, string DATA_file, string MARK)
        {
            String rtnStr = "";
            // Collects one record per data line. This list is the object handed to XmlSerializer,
            // so its element type decides the generated element names that are replaced later.
            System.Collections.Generic.List<lab_tbdrdailyreport> lab_tbdrdailyreportlist = new System.Collections.Generic.List<lab_tbdrdailyreport>();

            if (File.Exists(DATA_file) == false)
            {
                // The failure is reported only on the console and through the return value; no
                // exception is raised for a missing file.
                System.Console.WriteLine("CSV檔案不存在");
                return "-1";
            }

            // The reader decodes the file as Big5, so a file saved in another encoding gives wrong
            // characters rather than an error. The using block disposes the reader even when a
            // short line throws below.
            using (System.IO.StreamReader sr = new System.IO.StreamReader(DATA_file, System.Text.Encoding.GetEncoding("Big5")))
            {
                // Discards the first line as a header without checking it. A file without a header
                // therefore loses its first data row.
                sr.ReadLine();
                while (true)
                {
                    string cline;
                    cline = sr.ReadLine();
                    // ReadLine returns null only at end of file. A blank line in the middle comes
                    // back as an empty string and still goes through the field mapping.
                    if (cline == null)
                    {
                        break;
                    }
                    // Each line gets a new record, so entries in the list never share fields.
                    lab_tbdrdailyreport lab_tbdrdailyreport = new lab_tbdrdailyreport();

                    // Only commas outside double quotes split the line, so a quoted field like
                    // "a,b" stays one field; the quotes themselves are then dropped.
                    cline = cline.Replace("|@|", "");                    
                    string[] exp = SplitCsvLine(cline);
                    int expi = 0;                    

                    // Fields are taken strictly by position, with expi running from 0 to 29, so a
                    // line needs at least thirty fields. A shorter line, such as a blank line that
                    // splits into one empty field, throws IndexOutOfRangeException at the first
                    // missing index, and the whole conversion ends. Fields after the thirtieth are
                    // ignored.
                    lab_tbdrdailyreport.HOSP_ID = exp[expi++];
                    lab_tbdrdailyreport.ID = exp[expi++];
                    lab_tbdrdailyreport.FUNC_DATE = exp[expi++];
                    lab_tbdrdailyreport.HospitalId = exp[expi++];
                    lab_tbdrdailyreport.Weight = exp[expi++];
                    lab_tbdrdailyreport.TranInHospId = exp[expi++];
                    lab_tbdrdailyreport.CureItemN01 = exp[expi++];
                    lab_tbdrdailyreport.CureItemN02 = exp[expi++];
                    lab_tbdrdailyreport.CureItemN03 = exp[expi++];
                    lab_tbdrdailyreport.CureItemN04 = exp[expi++];
                    lab_tbdrdailyreport.Icd10Cm1 = exp[expi++];
                    lab_tbdrdailyreport.Icd10Cm2 = exp[expi++];
                    lab_tbdrdailyreport.Icd10Cm3 = exp[expi++];
                    lab_tbdrdailyreport.Icd10Cm4 = exp[expi++];
                    lab_tbdrdailyreport.Icd10Cm5 = exp[expi++];
                    lab_tbdrdailyreport.PrsnId = exp[expi++];
                    lab_tbdrdailyreport.CaseStatus = exp[expi++];
                    lab_tbdrdailyreport.CaseInDate = exp[expi++];
                    lab_tbdrdailyreport.CaseOutDate = exp[expi++];
                    lab_tbdrdailyreport.DrugNo = exp[expi++];
                    lab_tbdrdailyreport.DrugUse = exp[expi++];
                    lab_tbdrdailyreport.TotalQ = exp[expi++];
                    lab_tbdrdailyreport.DrugPath = exp[expi++];
                    lab_tbdrdailyreport.DrugDay = exp[expi++];
                    lab_tbdrdailyreport.OrderSeqNo = exp[expi++];
                    lab_tbdrdailyreport.LabReportDate = exp[expi++];
                    lab_tbdrdailyreport.ResultMemo = exp[expi++];
                    lab_tbdrdailyreport.Hosp_SEQ_NO = exp[expi++];
                    lab_tbdrdailyreport.FUNC_TYPE = exp[expi++];
                    lab_tbdrdailyreport.DISSOURCE = exp[expi++];



                    // Rows are kept in file order, which is also their order in the XML.
                    lab_tbdrdailyreportlist.Add(lab_tbdrdailyreport);
                }
                
                // The serializer is built for List<lab_tbdrdailyreport>. XmlSerializer's naming
                // gives the root element ArrayOfLab_tbdrdailyreport and one lab_tbdrdailyreport
                // element per row, and the renames below depend on these exact generated names.
                XmlSerializer serializer = new XmlSerializer(lab_tbdrdailyreportlist.GetType());
                MemoryStream xmlstream = new MemoryStream();
                // The writer emits Big5 bytes into the stream. The GetString after Close decodes
                // those bytes back with the same encoding, so characters that Big5 cannot
                // represent are already lost at this point.
                XmlTextWriter xmlTextWriter = new XmlTextWriter(xmlstream, System.Text.Encoding.GetEncoding("Big5"));
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace stops the serializer from adding
                // the xsi and xsd namespace declarations to the root.
                ns.Add("", "");
                serializer.Serialize(xmlTextWriter, lab_tbdrdailyreportlist, ns);
                // Close flushes the writer's buffered output into the stream before ToArray reads
                // it. ToArray still works after the MemoryStream has been closed.
                xmlTextWriter.Close(); 
                rtnStr = System.Text.Encoding.GetEncoding("Big5").GetString(xmlstream.ToArray());
                // Removes every pipe character from the whole XML text, including any left in
                // field values after "|@|" was removed from the raw line.
                rtnStr = rtnStr.Replace("|", "");
                // The writer declares the encoding with the lowercase name "big5", and this turns
                // it into "Big5". The replacement is ordinal and covers the whole text, so a field
                // value containing "big5" is changed too.
                rtnStr = rtnStr.Replace("big5", "Big5");


                // Both branches give the same root name. For "TBDR" the code computes "TBDR" +
                // "001" = "TBDR001", and any other code sent here by the default case gets the
                // literal "TBDR001".
                if (DATA_CODE == "TBDR")
                {
                    String DATA_CODE_UPPER = DATA_CODE + "001";
                    rtnStr = rtnStr.Replace("ArrayOfLab_tbdrdailyreport", DATA_CODE_UPPER);
                }
                else
                {
                    rtnStr = rtnStr.Replace("ArrayOfLab_tbdrdailyreport", "TBDR001");
                }
                // Renames each row element to Content. The replacement is case-sensitive, so it
                // cannot touch the root, whose generated name starts its type part with a capital
                // L and was already replaced above.
                rtnStr = rtnStr.Replace("lab_tbdrdailyreport", "Content");
            }

            // Returns either the XML string or "-1" from the missing-file path; mkXMLCsv
            // Base64-encodes whichever it gets.
            return rtnStr;
        }

        /// <summary>
        /// Runs the same pipeline as mkXMLCsv_TBDR for the HIVPRE layout: thirty-one fields per
        /// line go into lab_hivpredailyreport, the root is renamed HIVPRE001 and the rows are
        /// renamed Content. Unlike the TBDR builder, the root name here does not depend on
        /// DATA_CODE.
        /// </summary>
        private string mkXMLCsv_HIVPRE(string HOS_ID, string DATA_CODE, string DATA_file, string MARK)
        {
            String rtnStr = "";
            System.Collections.Generic.List<lab_hivpredailyreport> lab_hivpredailyreportlist = new System.Collections.Generic.List<lab_hivpredailyreport>();

            // The existence check comes before the file is opened, so a missing path returns "-1"
            // without creating a reader.
            if (File.Exists(DATA_file) == false)
            {
                System.Console.WriteLine("CSV檔案不存在");
                return "-1";
            }

            using (System.IO.StreamReader sr = new System.IO.StreamReader(DATA_file, System.Text.Encoding.GetEncoding("Big5")))
            {
                sr.ReadLine();
                while (true)
                {
                    string cline;
                    cline = sr.ReadLine();
                    if (cline == null)
                    {
                        break;
                    }
                    lab_hivpredailyreport lab_hivpredailyreport = new lab_hivpredailyreport();

                    // Strips each "|@|" sequence from the raw line before splitting, so a value
                    // written as x|@|y arrives in its field as xy.
                    cline = cline.Replace("|@|", "");
                    string[] exp = SplitCsvLine(cline);
                    int expi = 0;

                    // Columns map to properties by position, from index 0 for HOSP_ID to index 30
                    // for SampleCode, so each line needs at least thirty-one fields. A shorter
                    // line throws IndexOutOfRangeException, and every row read so far is discarded
                    // with the list.
                    lab_hivpredailyreport.HOSP_ID = exp[expi++];
                    lab_hivpredailyreport.ID = exp[expi++];
                    lab_hivpredailyreport.FUNC_DATE = exp[expi++];
                    lab_hivpredailyreport.HospitalId = exp[expi++];
                    lab_hivpredailyreport.Weight = exp[expi++];
                    lab_hivpredailyreport.TranInHospId = exp[expi++];
                    lab_hivpredailyreport.CureItemN01 = exp[expi++];
                    lab_hivpredailyreport.CureItemN02 = exp[expi++];
                    lab_hivpredailyreport.CureItemN03 = exp[expi++];
                    lab_hivpredailyreport.CureItemN04 = exp[expi++];
                    lab_hivpredailyreport.Icd10Cm1 = exp[expi++];
                    lab_hivpredailyreport.Icd10Cm2 = exp[expi++];
                    lab_hivpredailyreport.Icd10Cm3 = exp[expi++];
                    lab_hivpredailyreport.Icd10Cm4 = exp[expi++];
                    lab_hivpredailyreport.Icd10Cm5 = exp[expi++];
                    lab_hivpredailyreport.PrsnId = exp[expi++];
                    lab_hivpredailyreport.CaseStatus = exp[expi++];
                    lab_hivpredailyreport.CaseInDate = exp[expi++];
                    lab_hivpredailyreport.CaseOutDate = exp[expi++];
                    lab_hivpredailyreport.DrugNo = exp[expi++];
                    lab_hivpredailyreport.DrugUse = exp[expi++];
                    lab_hivpredailyreport.TotalQ = exp[expi++];
                    lab_hivpredailyreport.DrugPath = exp[expi++];
                    lab_hivpredailyreport.DrugDay = exp[expi++];
                    lab_hivpredailyreport.OrderSeqNo = exp[expi++];
                    lab_hivpredailyreport.LabReportDate = exp[expi++];
                    lab_hivpredailyreport.ResultMemo = exp[expi++];
                    lab_hivpredailyreport.Hosp_SEQ_NO = exp[expi++];
                    lab_hivpredailyreport.FUNC_TYPE = exp[expi++];
                    lab_hivpredailyreport.DISSOURCE = exp[expi++];
                    lab_hivpredailyreport.SampleCode = exp[expi++];


                    lab_hivpredailyreportlist.Add(lab_hivpredailyreport);
                }

                XmlSerializer serializer = new XmlSerializer(lab_hivpredailyreportlist.GetType());
                MemoryStream xmlstream = new MemoryStream();
                // The XML is written through a Big5 writer and decoded back with Big5, as in the
                // TBDR builder. Until the replacement below, the declaration in the string names
                // the encoding in lowercase.
                XmlTextWriter xmlTextWriter = new XmlTextWriter(xmlstream, System.Text.Encoding.GetEncoding("Big5"));
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                serializer.Serialize(xmlTextWriter, lab_hivpredailyreportlist, ns);
                xmlTextWriter.Close();
                rtnStr = System.Text.Encoding.GetEncoding("Big5").GetString(xmlstream.ToArray());
                // This is the same whole-text cleanup as in the TBDR builder: every pipe is
                // removed and the declared encoding name is capitalized.
                rtnStr = rtnStr.Replace("|", "");
                rtnStr = rtnStr.Replace("big5", "Big5");

                // With a header-only file the serializer writes an empty root element, so the
                // result is an empty HIVPRE001 element with no Content children.
                rtnStr = rtnStr.Replace("ArrayOfLab_hivpredailyreport", "HIVPRE001");
                rtnStr = rtnStr.Replace("lab_hivpredailyreport", "Content");
            }

            return rtnStr;
        }

        /// <summary>
        /// Builds the LAM XML: five columns per CSV line go into lab_lamdailyreport, the root
        /// becomes 實驗室統計資料 and each row becomes 通報內容. These Chinese root and row names, and the
        /// Chinese property names, can be represented in Big5, so they come through the Big5 write
        /// and read below.
        /// </summary>
        private string mkXMLCsv_LAM(string HOS_ID, string DATA_CODE, string DATA_file, string MARK)
        {
            String rtnStr = "";
            System.Collections.Generic.List<lab_lamdailyreport> lab_lamdailyreportlist = new System.Collections.Generic.List<lab_lamdailyreport>();

            if (File.Exists(DATA_file) == false)
            {
                System.Console.WriteLine("CSV檔案不存在");
                return "-1";
            }

            using (System.IO.StreamReader sr = new System.IO.StreamReader(DATA_file, System.Text.Encoding.GetEncoding("Big5")))
            {
                sr.ReadLine();
                while (true)
                {
                    string cline;
                    cline = sr.ReadLine();
                    if (cline == null)
                    {
                        break;
                    }
                    lab_lamdailyreport lab_lamdailyreport = new lab_lamdailyreport();

                    // Removing "|@|" first means the sequence never appears in a field, and any
                    // pipes still in the values are stripped later from the XML text.
                    cline = cline.Replace("|@|", "");
                    string[] exp = SplitCsvLine(cline);
                    int expi = 0;

                    // Indexes 0 to 4 fill the five properties, so each line needs at least five
                    // fields. A blank line splits into a single empty field and throws
                    // IndexOutOfRangeException at the second assignment.
                    lab_lamdailyreport.醫事機構代碼 = exp[expi++];
                    lab_lamdailyreport.檢體收件日期 = exp[expi++];
                    lab_lamdailyreport.健保批價碼 = exp[expi++];
                    lab_lamdailyreport.檢體種類 = exp[expi++];
                    lab_lamdailyreport.檢驗總件數 = exp[expi++];
                    
                    lab_lamdailyreportlist.Add(lab_lamdailyreport);
                }

                XmlSerializer serializer = new XmlSerializer(lab_lamdailyreportlist.GetType());
                MemoryStream xmlstream = new MemoryStream();
                XmlTextWriter xmlTextWriter = new XmlTextWriter(xmlstream, System.Text.Encoding.GetEncoding("Big5"));
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                // The empty-namespace mapping keeps the xsi and xsd declarations off the root here
                // as well.
                serializer.Serialize(xmlTextWriter, lab_lamdailyreportlist,ns);
                xmlTextWriter.Close();
                rtnStr = System.Text.Encoding.GetEncoding("Big5").GetString(xmlstream.ToArray());
                rtnStr = rtnStr.Replace("|", "");
                rtnStr = rtnStr.Replace("big5", "Big5");

                // Both replacements are ordinal substitutions over the whole XML text. The first
                // string must match XmlSerializer's generated root name for
                // List<lab_lamdailyreport> exactly, or the root keeps its generated name.
                rtnStr = rtnStr.Replace("ArrayOfLab_lamdailyreport", "實驗室統計資料");
                rtnStr = rtnStr.Replace("lab_lamdailyreport", "通報內容");
            }

            return rtnStr;
        }

        /// <summary>
        /// Builds the LAD XML from a thirty-seven-column CSV: each line becomes one
        /// lab_laddailyreport, the root is renamed 實驗室通報資料 and each row 通報內容. The row element name
        /// is the same one the LAM output uses, while the root names differ.
        /// </summary>
        private string mkXMLCsv_LAD(string HOS_ID, string DATA_CODE, string DATA_file, string MARK)
        {
            String rtnStr = "";
            System.Collections.Generic.List<lab_laddailyreport> lab_laddailyreportlist = new System.Collections.Generic.List<lab_laddailyreport>();

            if (File.Exists(DATA_file) == false)
            {
                System.Console.WriteLine("CSV檔案不存在");
                return "-1";
            }

            // The file is opened as Big5 like in the other builders. The Chinese property names
            // are written into the XML as element names, so the Big5 round trip below has to carry
            // them.
            using (System.IO.StreamReader sr = new System.IO.StreamReader(DATA_file, System.Text.Encoding.GetEncoding("Big5")))
            {
                sr.ReadLine();
                while (true)
                {
                    string cline;
                    cline = sr.ReadLine();
                    if (cline == null)
                    {
                        break;
                    }
                    lab_laddailyreport lab_laddailyreport = new lab_laddailyreport();

                    cline = cline.Replace("|@|", "");
                    string[] exp = SplitCsvLine(cline);
                    int expi = 0;

                    // Indexes 0 to 36 map in declaration order from 通報資料流水號 to LOINC代碼, so a line
                    // needs at least thirty-seven fields. With exactly thirty-six fields only the
                    // last assignment fails, but the exception still discards every row read so
                    // far.
                    lab_laddailyreport.通報資料流水號 = exp[expi++];
                    lab_laddailyreport.資料傳輸日期時間 = exp[expi++];
                    lab_laddailyreport.醫事機構代碼 = exp[expi++];
                    lab_laddailyreport.病歷號 = exp[expi++];
                    lab_laddailyreport.姓名 = exp[expi++];
                    lab_laddailyreport.國民身分證字號 = exp[expi++];
                    lab_laddailyreport.性別 = exp[expi++];
                    lab_laddailyreport.出生年 = exp[expi++];
                    lab_laddailyreport.病患手機號碼 = exp[expi++];
                    lab_laddailyreport.病患公司電話 = exp[expi++];
                    lab_laddailyreport.病患住宅電話 = exp[expi++];
                    lab_laddailyreport.通訊地縣市鄉鎮 = exp[expi++];
                    lab_laddailyreport.就醫日期時間 = exp[expi++];
                    lab_laddailyreport.就醫類型 = exp[expi++];
                    lab_laddailyreport.診斷代碼1 = exp[expi++];
                    lab_laddailyreport.診斷代碼2 = exp[expi++];
                    lab_laddailyreport.診斷代碼3 = exp[expi++];
                    lab_laddailyreport.診斷代碼4 = exp[expi++];
                    lab_laddailyreport.診斷代碼5 = exp[expi++];
                    lab_laddailyreport.檢驗開立日期時間 = exp[expi++];
                    lab_laddailyreport.院內檢驗唯一序號 = exp[expi++];
                    lab_laddailyreport.檢驗項目名稱 = exp[expi++];
                    lab_laddailyreport.檢體收件日期時間 = exp[expi++];
                    lab_laddailyreport.健保批價碼 = exp[expi++];
                    lab_laddailyreport.檢體種類 = exp[expi++];
                    lab_laddailyreport.檢驗方法 = exp[expi++];
                    lab_laddailyreport.測量單位 = exp[expi++];
                    lab_laddailyreport.檢驗報告日期時間 = exp[expi++];
                    lab_laddailyreport.檢驗結果 = exp[expi++];
                    lab_laddailyreport.抗藥性檢測結果 = exp[expi++];
                    lab_laddailyreport.檢驗參考值 = exp[expi++];
                    lab_laddailyreport.判讀後的檢驗結果 = exp[expi++];
                    lab_laddailyreport.備註 = exp[expi++];
                    lab_laddailyreport.LOINC檢驗時間屬性 = exp[expi++];
                    lab_laddailyreport.LOINC測量單位屬性 = exp[expi++];
                    lab_laddailyreport.LOINC檢驗單位屬性 = exp[expi++];
                    lab_laddailyreport.LOINC代碼 = exp[expi++];

                    // A row is added only after all thirty-seven fields have been assigned, so a
                    // failing line never puts a half-filled record into the list.
                    lab_laddailyreportlist.Add(lab_laddailyreport);
                }

                XmlSerializer serializer = new XmlSerializer(lab_laddailyreportlist.GetType());
                MemoryStream xmlstream = new MemoryStream();
                XmlTextWriter xmlTextWriter = new XmlTextWriter(xmlstream, System.Text.Encoding.GetEncoding("Big5"));
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                serializer.Serialize(xmlTextWriter, lab_laddailyreportlist, ns);
                xmlTextWriter.Close(); 
                // Decoding with Big5 matches the writer's encoding. The resulting .NET string is
                // encoded to Big5 again in mkXMLCsv before Base64.
                rtnStr = System.Text.Encoding.GetEncoding("Big5").GetString(xmlstream.ToArray());
                rtnStr = rtnStr.Replace("|", "");
                rtnStr = rtnStr.Replace("big5", "Big5");

                // Renames the generated root and row elements. An empty list yields just an empty
                // 實驗室通報資料 element.
                rtnStr = rtnStr.Replace("ArrayOfLab_laddailyreport", "實驗室通報資料");
                rtnStr = rtnStr.Replace("lab_laddailyreport", "通報內容");
            }

            return rtnStr;
        }      

        /// <summary>
        /// Builds the ICD10 XML: thirteen CSV columns per line fill lab_icd10dailyreport from PNAME
        /// to STATUS, the root becomes ICD001 and the rows become Content. Missing-file handling,
        /// header skipping and the pipe and encoding-name cleanup follow the other builders.
        /// </summary>
        private string mkXMLCsv_ICD10(string HOS_ID, string DATA_CODE, string DATA_file, string MARK)
        {
            String rtnStr = "";
            System.Collections.Generic.List<lab_icd10dailyreport> lab_icd10dailyreportlist = new System.Collections.Generic.List<lab_icd10dailyreport>();

            if (File.Exists(DATA_file) == false)
            {
                System.Console.WriteLine("CSV檔案不存在");
                return "-1";
            }

            using (System.IO.StreamReader sr = new System.IO.StreamReader(DATA_file, System.Text.Encoding.GetEncoding("Big5")))
            {
                sr.ReadLine();
                while (true)
                {
                    string cline;
                    cline = sr.ReadLine();
                    if (cline == null)
                    {
                        break;
                    }
                    lab_icd10dailyreport lab_icd10dailyreport = new lab_icd10dailyreport();

                    // As in the other builders, "|@|" is removed from the raw line before it is
                    // split.
                    cline = cline.Replace("|@|", "");
                    string[] exp = SplitCsvLine(cline);
                    int expi = 0;

                    // The first column, index 0, goes to PNAME rather than HOSP_ID. HOSP_ID stays
                    // null and is therefore left out of every row in the XML. Indexes 0 to 12
                    // require at least thirteen fields per line, and any extra fields are ignored.
                    lab_icd10dailyreport.PNAME = exp[expi++];
                    lab_icd10dailyreport.PID = exp[expi++];
                    lab_icd10dailyreport.BIRTHDAY = exp[expi++];
                    lab_icd10dailyreport.SEX = exp[expi++];
                    lab_icd10dailyreport.ADMIT_TIME = exp[expi++];
                    lab_icd10dailyreport.SUBJECT = exp[expi++];
                    lab_icd10dailyreport.ICD101 = exp[expi++];
                    lab_icd10dailyreport.ICD102 = exp[expi++];
                    lab_icd10dailyreport.ICD103 = exp[expi++];
                    lab_icd10dailyreport.ICD104 = exp[expi++];
                    lab_icd10dailyreport.ACCESS_CATEGORY = exp[expi++];
                    lab_icd10dailyreport.TEMPERATURE = exp[expi++];
                    lab_icd10dailyreport.STATUS = exp[expi++];
                    
                    lab_icd10dailyreportlist.Add(lab_icd10dailyreport);
                }

                // As in the other builders, a new XmlSerializer is created for the concrete list
                // type on every call.
                XmlSerializer serializer = new XmlSerializer(lab_icd10dailyreportlist.GetType());
                MemoryStream xmlstream = new MemoryStream();
                XmlTextWriter xmlTextWriter = new XmlTextWriter(xmlstream, System.Text.Encoding.GetEncoding("Big5"));
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");
                serializer.Serialize(xmlTextWriter, lab_icd10dailyreportlist,ns);
                xmlTextWriter.Close(); 
                rtnStr = System.Text.Encoding.GetEncoding("Big5").GetString(xmlstream.ToArray());
                rtnStr = rtnStr.Replace("|", "");
                rtnStr = rtnStr.Replace("big5", "Big5");

                // ICD001 replaces the generated root ArrayOfLab_icd10dailyreport, and as with TBDR
                // and HIVPRE the rows are named Content.
                rtnStr = rtnStr.Replace("ArrayOfLab_icd10dailyreport", "ICD001");
                rtnStr = rtnStr.Replace("lab_icd10dailyreport", "Content");
            }

            // The result is Big5-decoded XML text or "-1"; the Base64 step happens in mkXMLCsv.
            return rtnStr;
        }
    }
}
