/*
 * WPF user control for a wizard dialog; its code-behind only loads the XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.SimultaneousJobs
{
    public partial class WizardSimultaneousJobDialogView : UserControl
    {
        public WizardSimultaneousJobDialogView()
        {
            // Named elements declared in the XAML stay null until InitializeComponent runs.
            InitializeComponent();
        }
    }
}
