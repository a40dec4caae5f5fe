/*
 * Code-behind for the crew invoices detail view used in cost approval; construction loads the XAML
 * grid, busy indicator and columns, with no further logic.
 */
#region

using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

#endregion

namespace EvraTo.Framework.Common.Module.View.CrewInvoicesOverview
{
    /// <summary>
    ///     Interaction logic for CostApprovalCrewInvoicesOverviewDetail.xaml
    /// </summary>
    public partial class CostApprovalCrewInvoicesOverviewDetail
    {
        public CostApprovalCrewInvoicesOverviewDetail() {
            this.InitializeComponent();
        }
    }
}
