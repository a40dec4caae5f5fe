/*
 * Code-behind for a WPF user control, with no logic of its own beyond loading the layout its XAML
 * defines.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.VesselCashAccountOverview
{
    /// <summary>
    /// Interaction logic for CashAccountApprovedLogDetailsView.xaml
    /// </summary>
    public partial class CashAccountApprovedLogDetailsView : UserControl
    {
        public CashAccountApprovedLogDetailsView()
        {
            // Loads the XAML markup and builds the element tree; without this call the control
            // renders empty.
            this.InitializeComponent();
        }
    }
}
