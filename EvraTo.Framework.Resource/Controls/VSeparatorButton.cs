using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A thin button that separates groups of buttons in a toolbar.
    /// </summary>
    public class VSeparatorButton : Button
    {
        static VSeparatorButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VSeparatorButton), new FrameworkPropertyMetadata(typeof(VSeparatorButton)));
        }
    }
}
