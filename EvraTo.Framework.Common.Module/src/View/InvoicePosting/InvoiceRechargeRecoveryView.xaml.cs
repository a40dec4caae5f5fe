/*
 * Minimal WPF user control code-behind whose constructor loads the markup-defined content and does
 * nothing else.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.InvoicePosting
{
    /// <summary>
    /// Interaction logic for InvoiceRechargeRecoveryView.xaml
    /// </summary>
    public partial class InvoiceRechargeRecoveryView : UserControl
    {
        public InvoiceRechargeRecoveryView()
        {
            InitializeComponent();
        }
    }
}
