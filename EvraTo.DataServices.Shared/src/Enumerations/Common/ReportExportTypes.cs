/*
 * Maps each report export format to its file extension through EnumValueData attributes. Many
 * later members are either plain numbered values with no attribute, and so no extension, or
 * aliases that share an earlier member's value and repeat its attribute.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    /// <summary>
    /// KeyValue is the file extension, including its leading dot, so it can be appended directly to
    /// a file name. For example, "report" becomes "report.xlsx" for ExcelXLSX.
    /// </summary>
    public enum ReportExportTypes
    {
        /// <summary>
        /// Members without an explicit number count up from zero, so PDF is 0 and WordDOCX is 9.
        /// </summary>
        [EnumValueData(Name = "PDF", KeyValue = ".pdf")]
        PDF,

        [EnumValueData(Name = "XML", KeyValue = ".xml")]
        XML,

        [EnumValueData(Name = "RichText", KeyValue = ".rtf")]
        RichText,

        [EnumValueData(Name = "Excel", KeyValue = ".xls")]
        Excel,

        [EnumValueData(Name = "ExcelXLSX", KeyValue = ".xlsx")]
        ExcelXLSX,

        [EnumValueData(Name = "ExcelXLSM", KeyValue = ".xlsm")]
        ExcelXLSM,

        [EnumValueData(Name = "Word", KeyValue = ".doc")]
        Word,

        [EnumValueData(Name = "CSV", KeyValue = ".csv")]
        CSV,

        [EnumValueData(Name = "Text", KeyValue = ".txt")]
        Text,

        [EnumValueData(Name = "WordDOCX", KeyValue = ".docx")]
        WordDOCX,
        AcrobatPdf = 10,
        Attach = 11,
        /// <summary>
        /// Csv = CSV gives Csv the same value, 7, as CSV, and the repeated attribute lets the Csv
        /// field report the same extension. Because several names share one value, Enum.ToString on
        /// 7 may return either name.
        /// </summary>
        [EnumValueData(Name = "CSV", KeyValue = ".csv")]
        Csv = CSV,
        DOCX = 13,
        [EnumValueData(Name = "Word", KeyValue = ".doc")]
        Doc = Word,
        Document = 15,
        Docx = 16,
        [EnumValueData(Name = "Excel", KeyValue = ".xls")]
        EXCEL = Excel,
        EXCELOLDBIFF = 18,
        EXCELOPENXML = 19,
        ExcelOpenXML = 20,
        Excelx = 21,
        Html = 22,
        L5 = 23,
        MSWord = 24,
        MicrosoftWord = 25,
        /// <summary>
        /// None and NotSpecified are plain values 26 and 27. The enum's default, zero, is PDF.
        /// </summary>
        None = 26,
        NotSpecified = 27,
        PDFDocument = 28,
        PDFFormat = 29,
        [EnumValueData(Name = "PDF", KeyValue = ".pdf")]
        Pdf = PDF,
        PdfLandscape = 31,
        PdfPrinted = 32,
        Pptx = 33,
        [EnumValueData(Name = "Word", KeyValue = ".doc")]
        WORD = Word,
        WORDOPENXML = 35,
        WordOpenXml = 36,
        [EnumValueData(Name = "Excel", KeyValue = ".xls")]
        XLS = Excel,
        [EnumValueData(Name = "ExcelXLSX", KeyValue = ".xlsx")]
        XLSX = ExcelXLSX,
        [EnumValueData(Name = "Excel", KeyValue = ".xls")]
        Xls = Excel,
        [EnumValueData(Name = "ExcelXLSX", KeyValue = ".xlsx")]
        Xlsx = ExcelXLSX,
        /// <summary>
        /// The lowercase pdf is a separate name but the same value, 0, as PDF.
        /// </summary>
        [EnumValueData(Name = "PDF", KeyValue = ".pdf")]
        pdf = PDF,
    }
}
