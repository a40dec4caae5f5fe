/*
 * Code-behind for a WPF user control that adds no logic; everything it shows comes from its paired
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for DefectAdditionalJobsWizardStepView.xaml
    /// </summary>
    public partial class DefectAdditionalJobsWizardStepView : UserControl
    {
        public DefectAdditionalJobsWizardStepView()
        {
            // This loads the XAML markup and creates its element tree before the control is used.
            InitializeComponent();
        }
    }
}
