/*
 * A WPF user control with no logic of its own beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.BillingInput
{
    /// <summary>
    /// Interaction logic for MissingRatesDialogView.xaml
    /// </summary>
    public partial class MissingRatesDialogView : UserControl
    {
        public MissingRatesDialogView()
        {
            // Builds the visual tree from XAML; named elements are null before this call.
            InitializeComponent();
        }
    }

}
