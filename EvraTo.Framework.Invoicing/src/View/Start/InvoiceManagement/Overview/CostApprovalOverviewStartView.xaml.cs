using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.Overview
{
    public partial class CostApprovalOverviewStartView : UserControl
    {
        /// <summary>
        /// The cost approval overview; its content is bound to CostApprovalOverviewStartViewModel.
        /// </summary>
        public CostApprovalOverviewStartView()
        {
            InitializeComponent();
        }
    }
}
