// Stand-in for Telerik UI for WPF's ExcelMLStyleAlignment: the alignment of an ExcelML style.

namespace Telerik.Windows.Controls
{
    public class ExcelMLStyleAlignment
    {
        public ExcelMLHorizontalAlignment Horizontal { get; set; }
    }
}
