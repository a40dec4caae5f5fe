/*
 * WPF user control code-behind with no logic beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.ClientSetup
{
    /// <summary>
    /// Interaction logic for AddEditClientSetupNavigationView.xaml
    /// </summary>
    public partial class AddEditClientSetupNavigationView : UserControl
    {
        public AddEditClientSetupNavigationView()
        {
            // Builds the XAML-declared elements, so named parts exist only after this call.
            InitializeComponent();
        }
    }
}
