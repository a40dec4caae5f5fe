/*
 * Code-behind whose constructor does nothing beyond building the view's markup-defined content.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    using System.Windows;
    using Telerik.Windows.Controls;

    public partial class ReopenRescheduleDialogView
    {
        public ReopenRescheduleDialogView() => this.InitializeComponent();
    }
}
