/*
 * Code-behind for a WPF UserControl whose only logic is loading its XAML markup in the
 * constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    public partial class LubeOilConsumptionPrintReportDialogView : UserControl
    {
        public LubeOilConsumptionPrintReportDialogView()
        {
            // Builds the visual tree from the markup; it must run before any named element is
            // used.
            InitializeComponent();
        }
    }
}
