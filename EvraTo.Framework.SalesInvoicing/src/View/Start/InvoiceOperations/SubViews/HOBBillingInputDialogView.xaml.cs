/*
 * Code-behind for a WPF user control with no handlers or state; everything it shows is declared in
 * XAML.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for HOBBillingInputDialogView.xaml
    /// </summary>
    public partial class HOBBillingInputDialogView : UserControl
    {
        public HOBBillingInputDialogView()
        {
            // Loads the compiled XAML.
            InitializeComponent();
        }
    }
}
