/*
 * Code-behind for a WPF user control with no logic of its own; its constructor only builds the
 * content declared in the matching XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoice
{
    /// <summary>
    /// Interaction logic for EntityAddEditRecoveryLinesDialogView.xaml
    /// </summary>
    public partial class EntityAddEditRecoveryLinesDialogView : UserControl
    {
        public EntityAddEditRecoveryLinesDialogView()
        {
            this.InitializeComponent();
        }
    }
}
