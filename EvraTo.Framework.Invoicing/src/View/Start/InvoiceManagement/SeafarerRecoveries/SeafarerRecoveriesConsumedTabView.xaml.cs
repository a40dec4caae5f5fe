using Telerik.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries
{
    /// <summary>
    /// This is the code behind of the View part of the 
    /// Presentation Model.
    /// </summary>
    public partial class SeafarerRecoveriesConsumedTabView
    {
        /// <summary>
        /// Constructor of the View.
        /// </summary>
        public SeafarerRecoveriesConsumedTabView()
        {
            // InitializeComponent loads the XAML and creates the named fields, such as the date
            // pickers, busy indicator and grid. They stay null until it runs, so any setup that
            // touches them must come after this call.
            InitializeComponent();
        }
    }
}
