/*
 * Code-behind for a dialog user control whose constructor only loads the content declared in its
 * XAML.
 */
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning
{
    public partial class PendingOfficeApprovalDialogView : UserControl
    {
        public PendingOfficeApprovalDialogView() => this.InitializeComponent();
    }
}
