using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A captioned group of commands in a ribbon.
    /// </summary>
    public class VRibbonGroup : HeaderedItemsControl
    {
        static VRibbonGroup()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VRibbonGroup), new FrameworkPropertyMetadata(typeof(VRibbonGroup)));
        }
    }
}
