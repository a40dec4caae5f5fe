/*
 * Code-behind for a WPF user control; its constructor only loads the content declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries
{
    public partial class SeafarerRecoveryApplyCopyDialogView : UserControl
    {
        public SeafarerRecoveryApplyCopyDialogView()
        {
            this.InitializeComponent();
        }
    }
}
