/*
 * A WPF user control defined in XAML that also answers hyperlink navigation by opening the link's
 * address outside the control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace EvraTo.Framework.Common.Module.View.PurchaseOrderTrackers
{
    /// <summary>
    /// Interaction logic for OrderTrackerNavigationView.xaml
    /// </summary>
    public partial class OrderTrackerNavigationView : UserControl
    {
        public OrderTrackerNavigationView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Passes the link's absolute URI to Process.Start, so the address is opened by the system
        /// rather than inside this view.
        /// </summary>
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(e.Uri.AbsoluteUri);
            // Stops the routed event here, so outer handlers do not act on the same link.
            e.Handled = true;
        }
    }
}
