/*
 * Code-behind for a WPF user control whose visual tree is declared in its paired XAML, with only
 * construction handled here.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using CommonServiceLocator;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOPendingRequest;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.WOPendingRequest
{
    /// <summary>
    /// Interaction logic for WOPendingRequestsNavigationView.xaml
    /// </summary>
    public partial class WOPendingRequestsNavigationView : UserControl
    {
        /// <summary>
        /// The parameterless constructor allows the control to be created from XAML.
        /// </summary>
        public WOPendingRequestsNavigationView()
        {
            // Loads the paired XAML markup, so named child elements exist only after this call.
            InitializeComponent();
        }
    }
}
