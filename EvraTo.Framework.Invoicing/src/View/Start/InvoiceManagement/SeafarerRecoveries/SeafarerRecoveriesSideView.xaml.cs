
namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries
{
    /// <summary>
    /// This is the code behind of the View part of the 
    /// Presentation Model.
    /// </summary>
    public partial class SeafarerRecoveriesSideView
    {
        /// <summary>
        /// Constructor of the View.
        /// </summary>
        public SeafarerRecoveriesSideView()
        {
            // This call builds the company lookup and the tree filter inside the busy indicator.
            // Those named fields exist only after it returns.
            InitializeComponent();
        }
    }
}
