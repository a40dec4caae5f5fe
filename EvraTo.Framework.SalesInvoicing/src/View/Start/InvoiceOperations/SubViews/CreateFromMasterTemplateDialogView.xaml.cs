namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    using System.Windows;
    using System.Windows.Controls;

    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for CreateFromMasterTemplateDialogView.xaml
    /// </summary>
    public partial class CreateFromMasterTemplateDialogView : UserControl
    {
        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateFromMasterTemplateDialogView" /> class
        /// </summary>
        public CreateFromMasterTemplateDialogView()
        {
            // InitializeComponent builds the master invoice grid, its context menu and the line
            // item details presenter. Code that uses these named elements must run after it.
            this.InitializeComponent();
        }

        #endregion
    }
}
