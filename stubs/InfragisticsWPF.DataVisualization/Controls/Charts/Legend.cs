// Stand-in for Infragistics' chart legend.
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public class Legend : ContentControl
    {
    }
}
