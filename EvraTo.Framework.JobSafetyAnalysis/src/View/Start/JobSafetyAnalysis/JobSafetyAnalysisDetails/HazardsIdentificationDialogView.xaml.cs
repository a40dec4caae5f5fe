/*
 * Code-behind for a WPF user control that contains only a constructor, which turns its XAML markup
 * into live elements.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Interaction logic for HazardsIdentificationDialogView.xaml
    /// </summary>
    public partial class HazardsIdentificationDialogView : System.Windows.Controls.UserControl
    {
        public HazardsIdentificationDialogView()
        {
            // This method comes from the generated half of this partial class, built from the XAML
            // at compile time.
            InitializeComponent();
        }
    }
}
