/*
 * Code-behind for a WPF user control that only loads the content defined in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for SparePartsInventoryByLocationReportView.xaml
    /// </summary>
    public partial class SparePartsInventoryByLocationReportView : UserControl
    {
        public SparePartsInventoryByLocationReportView()
        {
            // Builds the visual tree from XAML before the control is shown.
            this.InitializeComponent();
        }
    }
}
