/*
 * Code-behind for a WPF user control whose layout is defined in its paired XAML, and the class
 * adds nothing beyond construction.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using CommonServiceLocator;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOPendingRequest;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WOPendingRequest
{
    /// <summary>
    /// Interaction logic for PendingRequestJobTabView.xaml
    /// </summary>
    public partial class PendingRequestJobTabView : UserControl
    {
        /// <summary>
        /// The parameterless constructor is needed for creation from XAML markup.
        /// </summary>
        public PendingRequestJobTabView()
        {
            // Builds the control from its XAML so that its named parts exist before any later
            // access.
            InitializeComponent();
        }
    }
}
