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
        WordDOCX
    }
}
