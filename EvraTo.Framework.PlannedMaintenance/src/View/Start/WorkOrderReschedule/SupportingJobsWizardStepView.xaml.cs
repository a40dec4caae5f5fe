/*
 * WPF user control whose only code is a constructor that loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrderReschedule
{
    /// <summary>
    /// Interaction logic for SupportingJobsWizardStepView.xaml
    /// </summary>
    public partial class SupportingJobsWizardStepView : System.Windows.Controls.UserControl
    {
        public SupportingJobsWizardStepView()
        {
            // Fields for named XAML elements stay unset until this call completes.
            InitializeComponent();
        }
    }
}
