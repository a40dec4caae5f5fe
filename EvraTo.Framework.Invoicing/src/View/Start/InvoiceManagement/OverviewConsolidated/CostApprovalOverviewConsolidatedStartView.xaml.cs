using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.OverviewConsolidated
{
    public partial class CostApprovalOverviewConsolidatedStartView : UserControl
    {
        /// <summary>
        /// The consolidated cost approval overview; its content is bound to CostApprovalOverviewConsolidatedStartViewModel.
        /// </summary>
        public CostApprovalOverviewConsolidatedStartView()
        {
            InitializeComponent();
        }
    }
}
