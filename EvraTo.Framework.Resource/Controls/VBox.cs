using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Stacks its children in a bordered box.
    /// </summary>
    public class VBox : ItemsControl
    {
        static VBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VBox), new FrameworkPropertyMetadata(typeof(VBox)));
        }
    }
}
