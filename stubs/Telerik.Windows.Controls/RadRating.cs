// Stand-in for Telerik UI for WPF's RadRating: a rating control.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadRating : Control
    {
    }
}
