using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PurchaseLedger.Vessel
{
    /// <summary>
    /// Interaction logic for AddVessPromisedPaymtDateDialogView.xaml
    /// </summary>
    public partial class AddVessPromisedPaymtDateDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddVessPromisedPaymtDateDialogView"/> class.
        /// </summary>
        public AddVessPromisedPaymtDateDialogView()
        {
            // The dialog has no code-behind logic; the date picker and buttons are named for
            // binding from outside.
            this.InitializeComponent();
        }
    }
}
