/*
 * WPF user control carrying no logic of its own beyond loading its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for LedgerEntryAlternativeRatesView.xaml
    /// </summary>
    public partial class LedgerEntryAlternativeRatesView : UserControl
    {
		public LedgerEntryAlternativeRatesView()
		{
			// The generated method builds the elements, so they exist only after it returns.
			InitializeComponent();
		}
    }
}
