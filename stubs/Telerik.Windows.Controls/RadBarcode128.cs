// Stand-in for Telerik UI for WPF's RadBarcode128: a Code 128 barcode; a plain stand-in that draws nothing.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadBarcode128 : Control
    {
    }
}
