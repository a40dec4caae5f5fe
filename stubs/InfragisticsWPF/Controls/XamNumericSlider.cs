// Stand-in for Infragistics' numeric slider: a WPF slider.
using System.Windows.Controls;

namespace Infragistics.Controls
{
    public class XamNumericSlider : Slider
    {
    }
}
