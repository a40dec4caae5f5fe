/*
 * Code-behind for a WPF user control that only builds the elements declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.Prepayment
{
    public partial class PrepaymentTabView : UserControl
    {
        public PrepaymentTabView()
        {
            this.InitializeComponent();
        }
    }
}
