// Stand-in for Telerik's spreadsheet document library: the text a number format gives a value.
namespace Telerik.Windows.Documents.Spreadsheet.Formatting.FormatStrings
{
    public class CellValueFormatResult
    {
        public CellValueFormatResult(string infosText)
        {
            InfosText = infosText;
        }

        /// <summary>The formatted text of the value.</summary>
        public string InfosText { get; }
    }
}
