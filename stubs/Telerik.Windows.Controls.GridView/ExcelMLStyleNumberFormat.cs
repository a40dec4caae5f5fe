// Stand-in for Telerik UI for WPF's ExcelMLStyleNumberFormat: the number format of an ExcelML style.

namespace Telerik.Windows.Controls
{
    public class ExcelMLStyleNumberFormat
    {
        public string Format { get; set; }
    }
}
