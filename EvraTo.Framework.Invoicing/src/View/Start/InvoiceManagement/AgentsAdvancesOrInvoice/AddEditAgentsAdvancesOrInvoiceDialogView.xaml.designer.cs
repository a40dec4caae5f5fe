namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.AgentsAdvancesOrInvoice {
    
    
    /// <summary>
    /// AddEditAgentsAdvancesOrInvoiceDialogView
    /// </summary>
    public partial class AddEditAgentsAdvancesOrInvoiceDialogView : System.Windows.Controls.UserControl {
        
        public AddEditAgentsAdvancesOrInvoiceDialogView() {
            InitializeComponent();
        }
        
        private void PathButtonAddNewRow_Click(object sender, System.Windows.RoutedEventArgs e) {
            InvoiceDetailsControlGrid.AddNewRow();
        }
    }
}
