using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A row of command buttons at the top of a view.
    /// </summary>
    public class VToolbar : ItemsControl
    {
        static VToolbar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VToolbar), new FrameworkPropertyMetadata(typeof(VToolbar)));
        }
    }
}
