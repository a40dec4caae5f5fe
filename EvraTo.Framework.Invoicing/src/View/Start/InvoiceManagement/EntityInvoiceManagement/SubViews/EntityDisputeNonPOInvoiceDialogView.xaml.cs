/*
 * Code-behind for a WPF user control that holds no logic; its content and bindings are declared
 * entirely in XAML.
 */
namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoiceManagement.SubViews {
    
    
    /// <summary>
    /// EntityDisputeNonPOInvoiceDialogView
    /// </summary>
    public partial class EntityDisputeNonPOInvoiceDialogView : System.Windows.Controls.UserControl {

        /// <summary>
        /// EntityDisputeNonPOInvoiceDialogView
        /// </summary>
        public EntityDisputeNonPOInvoiceDialogView() {
            // Loads the markup-defined content; it must run before the control is displayed.
            this.InitializeComponent();
        }
    }
}
