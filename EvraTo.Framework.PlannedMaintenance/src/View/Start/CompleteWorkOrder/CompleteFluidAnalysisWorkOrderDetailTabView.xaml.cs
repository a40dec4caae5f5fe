/*
 * A WPF user control with no code-behind logic beyond loading its XAML in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CompleteWorkOrder
{
    /// <summary>
    /// Interaction logic for CompleteFluidAnalysisWorkOrderDetailTabView.xaml
    /// </summary>
    public partial class CompleteFluidAnalysisWorkOrderDetailTabView : UserControl
    {
        public CompleteFluidAnalysisWorkOrderDetailTabView()
        {
            // Until this call runs, the control has no children and any named elements declared in
            // its markup are still null.
            InitializeComponent();
        }
    }
}
