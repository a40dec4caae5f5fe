using System.Windows.Controls;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountMapping;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Controls.Behavior;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.VesselCashAccountMapping
{
    /// <summary>
    /// Interaction logic for CopyVesselCashAccountsDialogView.xaml
    /// </summary>
    public partial class CopyVesselCashAccountsDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CopyVesselCashAccountsDialogView"/> class.
        /// </summary>
        public CopyVesselCashAccountsDialogView()
        {
            // InitializeComponent loads the vessel and fleet radio buttons, the vessel lookup and
            // the fleet list from the XAML. Those fields cannot be touched before this call.
            InitializeComponent();
        }

    }
}
