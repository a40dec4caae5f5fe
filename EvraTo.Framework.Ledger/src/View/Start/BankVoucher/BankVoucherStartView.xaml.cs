/*
 * WPF code-behind whose constructor only builds the view from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.BankVoucher
{
    public partial class BankVoucherStartView
    {
        public BankVoucherStartView()
        {
            InitializeComponent();
        }
    }
}
