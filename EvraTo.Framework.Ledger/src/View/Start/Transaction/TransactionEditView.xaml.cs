#region

using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls;

#endregion

namespace EvraTo.Framework.Ledger.View.Start.Transaction
{
    /// <summary>
    /// Interaction logic for TransactionEditView.xaml
    /// </summary>
    public partial class TransactionEditView : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// MAIN CONSTRUCTOR
        /// </summary>
        public TransactionEditView()
        {
            // Builds the field layout from XAML; until this returns, named elements like
            // TextBoxVoucher and ButtonSave are still null.
            InitializeComponent();
        }
    }
}
