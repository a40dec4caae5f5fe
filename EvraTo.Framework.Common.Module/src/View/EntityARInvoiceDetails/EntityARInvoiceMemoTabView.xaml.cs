namespace EvraTo.Framework.Common.Module.View.EntityARInvoiceDetails
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EntityARInvoiceMemoTabView.xaml
    /// </summary>
    public partial class EntityARInvoiceMemoTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityARInvoiceMemoTabView"/> class.
        /// </summary>
        public EntityARInvoiceMemoTabView()
        {
            // Creates the memo toolbar, grid and busy indicator from XAML. The named elements are
            // null before this.
            InitializeComponent();
        }
    }
}
