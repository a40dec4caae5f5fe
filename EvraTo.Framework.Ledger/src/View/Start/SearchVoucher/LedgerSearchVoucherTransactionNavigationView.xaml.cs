/*
 * WPF code-behind whose only job is to load this control's layout from its paired XAML file.
 */
using System.Windows;
using System.Windows.Controls;
// ReSharper disable AccessToStaticMemberViaDerivedType

namespace EvraTo.Framework.Ledger.View.Start.SearchVoucher
{
    public partial class LedgerSearchVoucherTransactionNavigationView : UserControl
    {
        public LedgerSearchVoucherTransactionNavigationView()
        {
            // Builds the content defined in the XAML; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
