/*
 * Code-behind for a dialog user control whose constructor does nothing except load the visual tree
 * defined in its XAML.
 */
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning
{
    public partial class PendingToInformDutyOfficerDialogView : UserControl
    {
        public PendingToInformDutyOfficerDialogView() => this.InitializeComponent();
    }
}
