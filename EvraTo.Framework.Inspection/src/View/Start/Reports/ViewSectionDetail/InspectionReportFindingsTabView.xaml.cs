/*
 * Code-behind for a findings tab user control whose content and layout come entirely from its
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Reports.ViewSectionDetail
{
    /// <summary>
    /// Interaction logic for InspectionReportFindingsTabView.xaml
    /// </summary>
    public partial class InspectionReportFindingsTabView : UserControl
    {
        public InspectionReportFindingsTabView()
        {
            // Builds the control tree declared in the XAML.
            InitializeComponent();
        }
    }
}
