/*
 * Code-behind for a dialog user control whose constructor does nothing beyond loading the
 * component tree defined in its markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning
{
    public partial class AwaitingAreaAuthorityApprovalDialogView : UserControl
    {
        public AwaitingAreaAuthorityApprovalDialogView() => this.InitializeComponent();
    }
}
