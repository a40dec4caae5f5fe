namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Resource;
    using EvraTo.Framework.Resource.Controls.Behavior;

    /// <summary>
    /// Interaction logic for VesselInvoiceOperationStartItemView.xaml.
    /// </summary>
    public partial class VesselInvoiceOperationStartItemView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VesselInvoiceOperationStartItemView"/> class.
        /// </summary>
        public VesselInvoiceOperationStartItemView()
        {
            // Loads the companion XAML and assigns the x:Name fields, such as
            // GridViewSalesInvoiceList and PathButtonEdit. Any code that touches those elements
            // must run after this call, because the fields are still null before it.
            this.InitializeComponent();
        }
    }
}
