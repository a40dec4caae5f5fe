namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    using System.Windows;
    using System.Windows.Controls;

    using Telerik.Windows.Controls;

    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Interaction logic for MasterInvoiceSideDetailsView.xaml
    /// </summary>
    public partial class MasterInvoiceSideDetailsView : UserControl
    {
        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="MasterInvoiceSideDetailsView" /> class
        /// </summary>
        public MasterInvoiceSideDetailsView()
        {
            // InitializeComponent loads the paired XAML and assigns the named fields, such as
            // GridViewBasicItemList. Any constructor logic that touches those fields must come
            // after this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
