/*
 * Code-behind for a report findings tab user control with no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Reports.ViewSectionDetail
{
    /// <summary>
    /// Interaction logic for ReportFindingsTabView.xaml
    /// </summary>
    public partial class ReportFindingsTabView : UserControl
    {
        public ReportFindingsTabView()
        {
            // Creates the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
