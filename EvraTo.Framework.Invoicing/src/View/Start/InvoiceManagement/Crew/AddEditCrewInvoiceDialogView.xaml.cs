/*
 * Code-behind for a WPF user control whose only logic forwards an add-row click to the
 * InvoiceDetailsControlGrid element declared in its XAML.
 */
namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.Crew {
    
    
    /// <summary>
    /// AddEditCrewInvoiceDialogView
    /// </summary>
    public partial class AddEditCrewInvoiceDialogView : System.Windows.Controls.UserControl {

        /// <summary>
        /// AddEditCrewInvoiceDialogView
        /// </summary>
        public AddEditCrewInvoiceDialogView() {
            // Loads the XAML and assigns named elements, so InvoiceDetailsControlGrid exists
            // before any click reaches the handler.
            this.InitializeComponent();
        }

        /// <summary>
        /// The XAML wires up this click handler, which adds the row through the grid's own
        /// AddNewRow method.
        /// </summary>
        private void PathButtonAddNewRow_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.InvoiceDetailsControlGrid.AddNewRow();
        }
    }
}
