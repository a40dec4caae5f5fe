// Stand-in for Telerik UI for WPF's ExcelMLStyle: a named cell style of an ExcelML export.

namespace Telerik.Windows.Controls
{
    public class ExcelMLStyle
    {
        public ExcelMLStyle(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public ExcelMLStyleAlignment Alignment { get; } = new ExcelMLStyleAlignment();

        public ExcelMLStyleNumberFormat NumberFormat { get; } = new ExcelMLStyleNumberFormat();
    }
}
