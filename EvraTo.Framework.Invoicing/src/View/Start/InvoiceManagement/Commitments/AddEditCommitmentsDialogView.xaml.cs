/*
 * Code-behind that builds the dialog from its XAML markup and passes the add-row button's click on
 * to the details grid.
 */
namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.Commitments
{
    /// <summary>
    /// Interaction logic for AddEditCommitmentsDialogView.xaml
    /// </summary>
    public partial class AddEditCommitmentsDialogView
    {
        public AddEditCommitmentsDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handler uses neither sender nor e; every click adds one row.
        /// </summary>
        private void PathButtonAddNewRow_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            InvoiceDetailsControlGrid.AddNewRow();

        }
    }
}
