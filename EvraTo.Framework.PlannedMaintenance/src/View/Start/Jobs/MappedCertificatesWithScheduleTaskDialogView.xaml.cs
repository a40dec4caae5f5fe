/*
 * Code-behind for a WPF user control for the dialog view of certificates mapped to a schedule
 * task; it adds no logic of its own.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.Jobs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MappedCertificatesWithScheduleTaskDialogView.xaml
    /// </summary>
    public partial class MappedCertificatesWithScheduleTaskDialogView : UserControl
    {
        /// <summary>
        /// Constructor
        /// MappedCertificatesWithScheduleTaskDialogView
        /// </summary>
        public MappedCertificatesWithScheduleTaskDialogView()
        {
            // Builds the control from its .xaml markup; any named element is unset until this
            // call.
            this.InitializeComponent();
        }
    }
}
