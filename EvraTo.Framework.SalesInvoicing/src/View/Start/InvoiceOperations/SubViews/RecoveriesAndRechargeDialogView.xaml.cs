/*
 * WPF user control that only loads its XAML markup and adds no behavior in code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for RecoveriesAndRechargeDialogView.xaml
    /// </summary>
    public partial class RecoveriesAndRechargeDialogView : UserControl
    {
        public RecoveriesAndRechargeDialogView()
        {
            // Creates the elements defined in the markup.
            InitializeComponent();
        }
    }
}
