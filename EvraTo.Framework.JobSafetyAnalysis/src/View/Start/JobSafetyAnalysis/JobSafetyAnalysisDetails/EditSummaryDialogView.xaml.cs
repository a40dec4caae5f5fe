/*
 * Code-behind for a WPF user control whose constructor loads its XAML markup. The class holds no
 * fields or methods beyond that.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Interaction logic for EditSummaryDialogView.xaml
    /// </summary>
    public partial class EditSummaryDialogView : System.Windows.Controls.UserControl
    {
        public EditSummaryDialogView()
        {
            // Connects the XAML's named elements to fields of this partial class and sets the
            // control's content.
            InitializeComponent();
        }
    }
}
