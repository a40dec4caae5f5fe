/*
 * Report control; its code-behind adds no behaviour.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Reports
{
    /// <summary>
    /// VesselWasteEmissionListingReportView
    /// </summary>
    public partial class VesselWasteEmissionListingReportView : UserControl
    {
        public VesselWasteEmissionListingReportView()
        {
            // Runs so the elements declared in XAML exist before use.
            InitializeComponent();
        }
    }
}
