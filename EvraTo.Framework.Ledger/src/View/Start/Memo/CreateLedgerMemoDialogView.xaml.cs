using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.Memo
{
    /// <summary>
    /// Interaction logic for CreateLedgerMemoDialogView.xaml
    /// </summary>
    public partial class CreateLedgerMemoDialogView : UserControl
    {
        /// <summary>
        /// constructor
        /// </summary>
        public CreateLedgerMemoDialogView()
        {
            // Builds the memo form from XAML, including recipient, lookup, category, title,
            // message and CC fields, with no extra setup.
            InitializeComponent();
        }
    }
}
