// Stand-in for Telerik's spreadsheet document library: a workbook: worksheets and named styles.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class Workbook
    {
        public Workbook()
        {
            Worksheets = new WorksheetCollection(this);
        }

        public WorksheetCollection Worksheets { get; }

        public CellStyleCollection Styles { get; } = new CellStyleCollection();

        public WorkbookHistory History { get; } = new WorkbookHistory();

        public Worksheet ActiveWorksheet { get; set; }
    }
}
