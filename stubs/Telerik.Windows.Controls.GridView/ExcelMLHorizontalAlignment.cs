// Stand-in for Telerik UI for WPF's ExcelMLHorizontalAlignment: the horizontal alignment of an exported cell.
namespace Telerik.Windows.Controls
{
    public enum ExcelMLHorizontalAlignment
    {
        Center,
        Right
    }
}
