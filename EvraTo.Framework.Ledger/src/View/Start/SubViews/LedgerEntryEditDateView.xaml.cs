using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for LedgerEntryEditDateView.xaml
    /// </summary>
    public partial class LedgerEntryEditDateView : UserControl
    {
		/// <summary>
		/// Builds the reporting and reversal date pickers, both bound two-way to the data context.
		/// </summary>
		public LedgerEntryEditDateView()
		{
			InitializeComponent();
		}
    }
}
