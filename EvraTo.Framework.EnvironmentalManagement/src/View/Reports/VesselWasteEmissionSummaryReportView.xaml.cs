/*
 * User control with no code-behind logic; constructing it just loads the layout declared in its
 * XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Reports
{
    /// <summary>
    /// VesselWasteEmissionSummaryReportView
    /// </summary>
    public partial class VesselWasteEmissionSummaryReportView : UserControl
    {
        public VesselWasteEmissionSummaryReportView()
        {
            InitializeComponent();
        }
    }
}
