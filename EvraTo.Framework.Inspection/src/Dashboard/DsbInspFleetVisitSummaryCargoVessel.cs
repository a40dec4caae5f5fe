/*
 * Shows one cargo vessel visit data source in two grids; selecting vessel rows filters the
 * inspection grid.
 */
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.DashboardCommon;
namespace EvraTo.Framework.Inspection.Dashboard {
	public partial class DsbInspFleetVisitSummaryCargoVessel : DevExpress.DashboardCommon.Dashboard {
		public DsbInspFleetVisitSummaryCargoVessel() {
			InitializeComponent();
		}
    }
}
