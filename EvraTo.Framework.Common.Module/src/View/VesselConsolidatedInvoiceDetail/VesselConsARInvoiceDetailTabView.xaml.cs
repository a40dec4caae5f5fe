/*
 * Code-behind for a WPF user control that loads its XAML layout and hands hyperlink navigation
 * requests to the operating system instead of navigating inside WPF.
 */
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace EvraTo.Framework.Common.Module.View.VesselConsolidatedInvoiceDetail
{
    /// <summary>
    /// Interaction logic for VesselConsARInvoiceDetailTabView.xaml
    /// </summary>
    public partial class VesselConsARInvoiceDetailTabView : UserControl
    {
        public VesselConsARInvoiceDetailTabView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The event is left unhandled, because e.Handled is never set.
        /// </summary>
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            var destinationUrl = e.Uri.ToString();
            // The URI string is the only thing set on ProcessStartInfo, so no arguments or working
            // directory are passed.
            System.Diagnostics.Process.Start(new ProcessStartInfo(destinationUrl));
        }
    }
}
