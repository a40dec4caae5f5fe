/*
 * WPF user control code-behind; its layout and bindings come entirely from the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.RateSchedules
{
    /// <summary>
    /// Interaction logic for AddInvoiceRateScheduleDetailForHOBRatesDialogView.xaml
    /// </summary>
    public partial class AddInvoiceRateScheduleDetailForHOBRatesDialogView : UserControl
    {
        public AddInvoiceRateScheduleDetailForHOBRatesDialogView()
        {
            // Loads the element tree declared in the XAML; without this call the control shows
            // nothing.
            InitializeComponent();
        }
    }
}
