using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for PortLookupView.xaml
    /// </summary>
    public partial class PortLookupView : UserControl
    {
        public PortLookupView()
        {
            // Builds the tabs, including the embedded vessel position view, and the shared
            // buttons.
            InitializeComponent();
        }
    }
}
