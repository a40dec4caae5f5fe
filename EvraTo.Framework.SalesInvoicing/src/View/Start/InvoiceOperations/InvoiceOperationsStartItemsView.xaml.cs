namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations
{
    /// <summary>
    /// Interaction logic for Invoice Operations Start Items View
    /// </summary>
    public partial class InvoiceOperationsStartItemsView
    {
        #region Constructor
        /// <summary>
        /// Initialize a new instance of Invoice Operations Start Items View
        /// </summary>
        public InvoiceOperationsStartItemsView()
        {
            // Fields like ListBoxSideList are assigned only inside InitializeComponent, so any
            // setup touching them belongs after this line.
            InitializeComponent();
        }
        #endregion
    }
}
