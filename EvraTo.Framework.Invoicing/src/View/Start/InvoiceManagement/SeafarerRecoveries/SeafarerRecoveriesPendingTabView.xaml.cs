using Telerik.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries
{
    /// <summary>
    /// This is the code behind of the View part of the 
    /// Presentation Model.
    /// </summary>
    public partial class SeafarerRecoveriesPendingTabView
    {
        /// <summary>
        /// Constructor of the View.
        /// </summary>
        public SeafarerRecoveriesPendingTabView()
        {
            // This call creates the toolbar buttons, the grid and the save and cancel buttons as
            // named fields. Code that touches them before this call would find them null.
            InitializeComponent();
        }
    }
}
