/*
 * Constructor loads the leave management tab's XAML, wiring the toolbar, crew grid and ledger
 * expander fields.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.ClientSetup
{
    public partial class LeaveManagementDetailsTabView
    {
        public LeaveManagementDetailsTabView()
        {
            InitializeComponent();
        }
    }
}
