// Stand-in for Telerik's spreadsheet document library: a workbook's undo history switch.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class WorkbookHistory
    {
        internal WorkbookHistory()
        {
        }

        /// <summary>The model keeps no undo steps; the switch is kept for callers that turn it off before bulk writes.</summary>
        public bool IsEnabled { get; set; } = true;
    }
}
