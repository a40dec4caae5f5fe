/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries
{
    public partial class SeafarerRecoveryDuplicatesDialogView : UserControl
    {
        public SeafarerRecoveryDuplicatesDialogView()
        {
            InitializeComponent();
        }
    }
}
