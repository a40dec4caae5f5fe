namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.VesselSalesInvoiceDetail
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Telerik.Windows.Controls.GridView;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Resource.Controls.VResize;

    /// <summary>
    /// VesselSalesInvoiceDetailTabView.
    /// </summary>
    public partial class VesselSalesInvoiceDetailTabView : UserControl, IComponentConnector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VesselSalesInvoiceDetailTabView"/> class.
        /// </summary>
        public VesselSalesInvoiceDetailTabView()
        {
            // Builds the tree from the companion XAML and fills the named fields through the
            // IComponentConnector Connect method. GridViewBasicLineItems, TextBoxInvoiceNumber and
            // the rest stay null until this returns.
            this.InitializeComponent();
        }
    }
}
