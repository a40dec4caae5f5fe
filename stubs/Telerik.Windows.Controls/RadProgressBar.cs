// Stand-in for Telerik UI for WPF's RadProgressBar: a progress bar.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadProgressBar : ProgressBar
    {
    }
}
