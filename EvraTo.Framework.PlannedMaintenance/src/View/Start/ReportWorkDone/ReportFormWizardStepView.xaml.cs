/*
 * Code-behind for a WPF user control whose constructor only calls InitializeComponent, which loads
 * and connects the paired markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for ReportFormWizardStepView.xaml
    /// </summary>
    public partial class ReportFormWizardStepView : UserControl
    {
        public ReportFormWizardStepView()
        {
            InitializeComponent();
        }
    }
}
