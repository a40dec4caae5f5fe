/*
 * Code-behind for a WPF user control whose content comes entirely from its paired XAML markup, and
 * the class holds no further logic.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOPendingRequest;
using CommonServiceLocator;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.WOPendingRequest
{
    /// <summary>
    /// Interaction logic for PendingRequestRescheduleTabView.xaml
    /// </summary>
    public partial class PendingRequestRescheduleTabView : UserControl
    {
        /// <summary>
        /// The parameterless constructor lets XAML or code instantiate the control without
        /// arguments.
        /// </summary>
        public PendingRequestRescheduleTabView()
        {
            // Loads and connects the XAML-defined elements, and must run before any of them is
            // referenced.
            InitializeComponent();
        }
    }
}
