namespace EvraTo.Framework.Common.Module.View.EntityARInvoiceDetails
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EntityARInvoiceMemoDetailView.xaml
    /// </summary>
    public partial class EntityARInvoiceMemoDetailView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityARInvoiceMemoDetailView"/> class.
        /// </summary>
        public EntityARInvoiceMemoDetailView()
        {
            // Builds the memo detail layout from XAML. The named text blocks are null until this
            // call returns.
            InitializeComponent();
        }
    }
}
