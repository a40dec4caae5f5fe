/*
 * Code-behind for a WPF user control; its constructor only loads the layout declared in its XAML
 * markup.
 */
namespace EvraTo.Framework.Ledger.View.Start.Prepayment
{
    using System.Windows.Controls;

    public partial class GenerateEntPrepaymentVoucherDialogView : UserControl
    {
        public GenerateEntPrepaymentVoucherDialogView()
        {
            this.InitializeComponent();
        }
    }
}
