/*
 * Code-behind for a WPF user control whose constructor only calls InitializeComponent, so its
 * content comes entirely from the paired markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for ReviewWizardStepView.xaml
    /// </summary>
    public partial class ReviewWizardStepView : UserControl
    {
        public ReviewWizardStepView()
        {
            InitializeComponent();
        }
    }
}
