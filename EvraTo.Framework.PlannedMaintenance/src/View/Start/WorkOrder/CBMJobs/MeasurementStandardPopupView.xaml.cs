/*
 * Code-behind for a user control whose constructor only builds its XAML-defined content through
 * InitializeComponent.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.CBMJobs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MeasurementStandardPopupView.xaml
    /// </summary>
    public partial class MeasurementStandardPopupView : UserControl
    {
        public MeasurementStandardPopupView()
        {
            InitializeComponent();
        }

    }
}
