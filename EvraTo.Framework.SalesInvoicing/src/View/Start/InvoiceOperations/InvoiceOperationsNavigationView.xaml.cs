namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations
{
    /// <summary>
    /// Interaction logic for Invoice Operations Navigation View
    /// </summary>
    public partial class InvoiceOperationsNavigationView
    {
        #region Constructor
        /// <summary>
        /// Initialize a new instance of Invoice Operations Navigation View
        /// </summary>
        public InvoiceOperationsNavigationView()
        {
            // Loading the markup here also builds the nested start-items and start-item views, so
            // their constructors run during this call.
            InitializeComponent();
        }

        #endregion
    }
}
