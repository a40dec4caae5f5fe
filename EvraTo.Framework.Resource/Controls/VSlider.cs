using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// The slider of the views.
    /// </summary>
    public class VSlider : Slider
    {
    }
}
