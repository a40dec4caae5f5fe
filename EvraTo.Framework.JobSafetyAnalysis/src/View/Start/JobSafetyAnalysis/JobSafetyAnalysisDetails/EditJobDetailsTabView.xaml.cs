/*
 * Code-behind for a WPF user control with no logic of its own. Everything the control shows and
 * does is declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Interaction logic for EditJobDetailsTabView.xaml
    /// </summary>
    public partial class EditJobDetailsTabView : System.Windows.Controls.UserControl
    {
        public EditJobDetailsTabView()
        {
            // InitializeComponent is generated from the XAML during build, and it parses that
            // markup into this control's content.
            InitializeComponent();
        }
    }
}
