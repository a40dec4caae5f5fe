/*
 * Code-behind for a WPF user control whose visual content is defined in its paired XAML file, with
 * no extra logic here.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using CommonServiceLocator;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOAwaitingApproval;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WOAwaitingApproval
{
    /// <summary>
    /// Interaction logic for AwaitingApprovalJobTabView.xaml
    /// </summary>
    public partial class AwaitingApprovalJobTabView : UserControl
    {
        /// <summary>
        /// The parameterless constructor allows the control to be created from XAML markup.
        /// </summary>
        public AwaitingApprovalJobTabView()
        {
            // Builds the control's element tree from its XAML, so it must run before any named
            // child is touched.
            InitializeComponent();
        }
    }
}
