namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    using System.Windows;
    using System.Windows.Controls;

    using Telerik.Windows.Controls;

    using EvraTo.Framework.Resource.Controls;

    /// <summary>
    /// Interaction logic for CustomerListView.xaml
    /// </summary>
    public partial class CustomerListView : UserControl
    {
        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerListView" /> class
        /// </summary>
        public CustomerListView()
        {
            // InitializeComponent creates both company grids and the search and filter controls.
            // Code that reaches either grid by name must run after this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
