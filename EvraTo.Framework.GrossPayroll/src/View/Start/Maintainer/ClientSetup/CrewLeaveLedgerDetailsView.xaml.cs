/*
 * Loads the leave ledger view's XAML, binding its radio buttons, grid and columns to fields.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.ClientSetup
{
    public partial class CrewLeaveLedgerDetailsView
    {
        public CrewLeaveLedgerDetailsView()
        {
            InitializeComponent();
        }
    }
}
