namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.Commitments {
    
    
    /// <summary>
    /// CommitmentsTabView
    /// </summary>
    public partial class CommitmentsTabView : System.Windows.Controls.UserControl {
        
        public CommitmentsTabView() {
            InitializeComponent();
        }
    }
}
