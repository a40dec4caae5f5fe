using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.AccountBalance
{
    /// <summary>
    /// Dialog listing an account's balance by voyage cost center.
    /// </summary>
    public partial class VoyageCostCenterDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the VoyageCostCenterDialogView class.
        /// </summary>
        public VoyageCostCenterDialogView()
        {
            InitializeComponent();
        }
    }
}
