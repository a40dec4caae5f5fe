/*
 * Code-behind whose constructor loads the XAML layout of the fleet visitation summary control for
 * cargo vessels.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Analysis
{
    public partial class InsFleetVisitationSummaryForCargoVesselView : UserControl
    {
        public InsFleetVisitationSummaryForCargoVesselView()
        {
            InitializeComponent();
        }
    }
}
