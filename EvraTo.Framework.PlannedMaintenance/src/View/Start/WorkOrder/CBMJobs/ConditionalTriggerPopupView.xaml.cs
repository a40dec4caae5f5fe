/*
 * WPF user control code-behind whose constructor only loads the control's XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.CBMJobs
{
    /// <summary>
    /// Interaction logic for ConditionalTriggerPopupView.xaml
    /// </summary>
    public partial class ConditionalTriggerPopupView : UserControl
    {
        public ConditionalTriggerPopupView()
        {
            // Builds the elements declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
