/*
 * Code-behind for a WPF user control that adds no logic of its own; its constructor only builds
 * the layout declared in the paired XAML.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Primitives;
using EvraTo.Framework.Resource;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.NonCBMJobs;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Helper;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.NonCBMJobs
{
    /// <summary>
    /// Interaction logic for NonCBMHistoryTabView.xaml
    /// </summary>
    public partial class NonCBMHistoryTabView : UserControl
    {

        public NonCBMHistoryTabView()
        {
            // This builds the XAML-declared element tree, so any named element is null until it
            // runs and code using one must come after it.
            InitializeComponent();
        }
    }
}
