/*
 * WPF user control code-behind whose constructor only builds the layout from its paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrderReschedule
{
    /// <summary>
    /// Interaction logic for MOCProcessFlowView.xaml
    /// </summary>

    public partial class MOCProcessFlowView : UserControl
    {
        public MOCProcessFlowView()
        {
            // Without this call the control shows none of its markup.
            InitializeComponent();
        }
    }
}
