/*
 * Code-behind for a WPF user control that only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    /// Interaction logic for ProjectCodeAnalysisReportView.xaml
    /// </summary>
    public partial class ProjectCodeAnalysisReportView : UserControl
    {
        public ProjectCodeAnalysisReportView()
        {
            // This parses the XAML into the control's elements; without it nothing is displayed.
            this.InitializeComponent();
        }
    }
}
