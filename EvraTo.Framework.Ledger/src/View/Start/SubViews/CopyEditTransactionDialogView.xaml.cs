/*
 * Plain WPF user control; everything it shows is declared in the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for CopyEditTransactionDialogView.xaml
    /// </summary>
    public partial class CopyEditTransactionDialogView : UserControl
    {
		public CopyEditTransactionDialogView()
		{
			// InitializeComponent loads that markup, so without this call the control stays empty.
			InitializeComponent();
		}
    }
}
