/*
 * A WPF user control whose constructor only loads its XAML layout and adds nothing else.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.BillingInput
{
    /// <summary>
    /// Interaction logic for ScheduleDateDialogView.xaml
    /// </summary>
    public partial class ScheduleDateDialogView : UserControl
    {
        public ScheduleDateDialogView()
        {
            // Loads the control's XAML; code using its named elements must run after this.
            InitializeComponent();
        }
    }

}
