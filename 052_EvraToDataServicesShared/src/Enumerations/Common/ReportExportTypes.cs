using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    /// <summary>
    /// KeyValue is the file extension, including its leading dot, so it can be appended directly to
    /// a file name. For example, "report" becomes "report.xlsx" for ExcelXLSX.
    /// </summary>
    public enum ReportExportTypes
    {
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
        Csv = 12,
        DOCX = 13,
        Doc = 14,
        Document = 15,
        Docx = 16,
        EXCEL = 17,
        EXCELOLDBIFF = 18,
        EXCELOPENXML = 19,
        ExcelOpenXML = 20,
        Excelx = 21,
        Html = 22,
        L5 = 23,
        MSWord = 24,
        MicrosoftWord = 25,
        None = 26,
        NotSpecified = 27,
        PDFDocument = 28,
        PDFFormat = 29,
        Pdf = 30,
        PdfLandscape = 31,
        PdfPrinted = 32,
        Pptx = 33,
        WORD = 34,
        WORDOPENXML = 35,
        WordOpenXml = 36,
        XLS = 37,
        XLSX = 38,
        Xls = 39,
        Xlsx = 40,
        pdf = 41,
    }
}
