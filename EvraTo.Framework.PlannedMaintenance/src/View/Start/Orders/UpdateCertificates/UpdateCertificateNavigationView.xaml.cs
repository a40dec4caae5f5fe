/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Orders.UpdateCertificates
{
    public partial class UpdateCertificateNavigationView : UserControl
    {
        public UpdateCertificateNavigationView()
        {
            // Builds the element tree declared in the XAML.
            InitializeComponent();
        }
    }
}
