using Telerik.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries
{
    /// <summary>
    /// This is the code behind of the View part of the 
    /// Presentation Model.
    /// </summary>
    public partial class SeafarerRecoveriesDetailView
    {
        /// <summary>
        /// Constructor of the View.
        /// </summary>
        public SeafarerRecoveriesDetailView()
        {
            // The matching XAML declares no child content, so after this call the control is an
            // empty UserControl. Any content it shows has to be added from outside.
            InitializeComponent();
        }
    }
}
