namespace EvraTo.Framework.SalesInvoicing.View.Start.ManageDescriptionOrder
{
    /// <summary>
    /// Interaction logic for ManageDescriptionOrderDialogView
    /// </summary>
    public partial class ManageDescriptionOrderDialogView
    {
        #region Constructor

        /// <summary>
        /// Initialize a new instance of <see cref="ManageDescriptionOrderDialogView" />
        /// </summary>
        public ManageDescriptionOrderDialogView()
        {
            // InitializeComponent loads the markup and assigns named fields such as
            // GridViewStandardRate; any code using them must follow this call.
            InitializeComponent();
        }

        #endregion
    }
}
