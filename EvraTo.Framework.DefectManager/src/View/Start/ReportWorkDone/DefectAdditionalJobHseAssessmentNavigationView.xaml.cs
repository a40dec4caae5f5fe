/*
 * A WPF user control whose code-behind only loads its XAML, so its layout and bindings live
 * entirely in the markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for DefectAdditionalJobHseAssessmentNavigationView.xaml
    /// </summary>
    public partial class DefectAdditionalJobHseAssessmentNavigationView : UserControl
    {
        public DefectAdditionalJobHseAssessmentNavigationView()
        {
            // This builds the controls declared in the XAML; named elements stay null until it
            // runs.
            InitializeComponent();
        }
    }
}
