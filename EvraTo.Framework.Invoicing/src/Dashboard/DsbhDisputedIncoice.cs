/*
 * Builds the dashboard by running InitializeComponent, which sets up its data source, filter
 * lists, grid and layout.
 */
namespace EvraTo.Framework.Invoicing.Dashboard {
    public partial class DsbhDisputedIncoice : DevExpress.DashboardCommon.Dashboard 
    {
        public DsbhDisputedIncoice() 
        {
            InitializeComponent();
        }
    }
}
