/*
 * Code-behind with no logic of its own; the view is defined entirely in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.BankVoucher
{
    /// <summary>
    /// Interaction logic for CreateBankVoucherDetailView.xaml
    /// </summary>
    public partial class CreateBankVoucherDetailView 
    {
        public CreateBankVoucherDetailView()
        {
            // Without this call the view would show none of its XAML content.
            InitializeComponent();
        }
    }
}
