/*
 * Code-behind with no behaviour beyond the generated InitializeComponent call that builds its
 * markup.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class WorkBasketAwaitingApprovalView
    {
        public WorkBasketAwaitingApprovalView() => this.InitializeComponent();
    }
}
