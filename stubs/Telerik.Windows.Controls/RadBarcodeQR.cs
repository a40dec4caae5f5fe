// Stand-in for Telerik UI for WPF's RadBarcodeQR: a QR code; a plain stand-in that draws nothing.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadBarcodeQR : Control
    {
    }
}
