// Stand-in for Telerik UI for WPF's GridViewExcelMLVisualExportParameters: the look of a cell exported as ExcelML.

namespace Telerik.Windows.Controls
{
    public class GridViewExcelMLVisualExportParameters
    {
        public string StyleId { get; set; }
    }
}
