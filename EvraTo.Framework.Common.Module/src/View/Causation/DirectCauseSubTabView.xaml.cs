/*
 * Code-behind for a WPF sub-tab user control that does nothing beyond loading its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Causation
{
    /// <summary>
    /// Interaction logic for DirectCauseSubTabView.xaml
    /// </summary>
    public partial class DirectCauseSubTabView : UserControl
    {
        public DirectCauseSubTabView()
        {
            // Builds the XAML content; without it the control would render empty.
            this.InitializeComponent();
        }
    }
}
