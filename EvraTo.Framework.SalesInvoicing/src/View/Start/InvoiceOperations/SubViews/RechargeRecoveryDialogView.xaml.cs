/*
 * WPF user control whose layout lives wholly in its XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for RechargeRecoveryDialogView.xaml
    /// </summary>
    public partial class RechargeRecoveryDialogView : UserControl
    {
        public RechargeRecoveryDialogView()
        {
            // Elements named in the XAML exist only after this call.
            InitializeComponent();
        }
    }
}
