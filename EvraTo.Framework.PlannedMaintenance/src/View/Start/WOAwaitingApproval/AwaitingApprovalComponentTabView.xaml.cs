/*
 * Code-behind for a WPF user control whose content comes from its paired XAML markup, and the
 * class adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using CommonServiceLocator;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOAwaitingApproval;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WOAwaitingApproval
{
    /// <summary>
    /// Interaction logic for AwaitingApprovalComponentTabView.xaml
    /// </summary>
    public partial class AwaitingApprovalComponentTabView : UserControl
    {
        /// <summary>
        /// The parameterless constructor lets XAML or code create the control directly.
        /// </summary>
        public AwaitingApprovalComponentTabView()
        {
            // Loads the compiled XAML and connects its named elements, so it must run before any
            // of them is used.
            InitializeComponent();
        }
    }
}
