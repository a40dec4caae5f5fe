/*
 * Code-behind for a WPF user control that holds only construction and leaves all content to its
 * paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using CommonServiceLocator;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOPendingRequest;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WOPendingRequest
{
    /// <summary>
    /// Interaction logic for PendingRWOApprovalTabView.xaml
    /// </summary>
    public partial class PendingRWOApprovalTabView : UserControl
    {
        /// <summary>
        /// The parameterless constructor lets the control be declared directly in XAML.
        /// </summary>
        public PendingRWOApprovalTabView()
        {
            // Loads the paired XAML, and named elements stay null until this call has run.
            InitializeComponent();
        }
    }
}
