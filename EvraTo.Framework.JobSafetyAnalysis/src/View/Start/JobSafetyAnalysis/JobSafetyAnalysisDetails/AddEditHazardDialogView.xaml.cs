/*
 * Code-behind for a WPF user control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// AddEditHazardDialogView
    /// </summary>
    public partial class AddEditHazardDialogView : UserControl
    {
        public AddEditHazardDialogView()
        {
            // Without this call the elements declared in the XAML are never created.
            InitializeComponent();
        }
    }
}
