// Stand-in for Telerik UI for WPF's ExportElement: the part of a grid being exported.
namespace Telerik.Windows.Controls
{
    public enum ExportElement
    {
        Row,
        Cell,
        HeaderRow,
        HeaderCell,
        FooterRow,
        FooterCell,
        GroupHeaderRow,
        GroupHeaderCell,
        GroupFooterRow,
        GroupFooterCell
    }
}
