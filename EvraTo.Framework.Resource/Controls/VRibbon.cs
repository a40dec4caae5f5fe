using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A ribbon: a row of ribbon groups.
    /// </summary>
    public class VRibbon : ItemsControl
    {
        static VRibbon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VRibbon), new FrameworkPropertyMetadata(typeof(VRibbon)));
        }
    }
}
