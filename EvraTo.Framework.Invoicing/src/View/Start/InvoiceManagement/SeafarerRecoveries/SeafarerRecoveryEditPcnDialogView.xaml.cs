/*
 * Code-behind for a WPF user control; all visible content comes from its XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries
{
    public partial class SeafarerRecoveryEditPcnDialogView : UserControl
    {
        public SeafarerRecoveryEditPcnDialogView()
        {
            InitializeComponent();
        }
    }
}
