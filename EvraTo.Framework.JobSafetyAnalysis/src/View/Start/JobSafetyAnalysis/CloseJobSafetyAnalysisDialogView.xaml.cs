/*
 * Code-behind for a WPF user control whose constructor does nothing but build its visual tree from
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis
{
    /// <summary>
    /// Interaction logic for CloseJobSafetyAnalysisDialogView.xaml
    /// </summary>
    public partial class CloseJobSafetyAnalysisDialogView : UserControl
    {
        public CloseJobSafetyAnalysisDialogView()
        {
            InitializeComponent();
        }
    }
}
