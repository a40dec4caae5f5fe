using System.Windows.Controls;
using System.Windows.Navigation;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator.InvoiceOrderDetails
{
    /// <summary>
    /// Interaction logic for EntityUnmatchedViewOrderDialogView.xaml
    /// </summary>
    public partial class EntityUnmatchedViewOrderDialogView : UserControl
    {
        /// <summary>
        /// Code-behind holds no data logic, only view setup and hyperlink routing for the order and
        /// invoice templates.
        /// </summary>
        public EntityUnmatchedViewOrderDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// handle the click event that redirect the hyperlink to other page.
        /// </summary>
        /// <param name="sender">Hyperlink</param>
        /// <param name="e">NavigationEvents</param>
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Both the order and invoice hyperlink templates route here; a sender that is not a
            // Hyperlink is passed on as null.
            HyperlinkHelper.ProcessHyperlink(sender as System.Windows.Documents.Hyperlink);
        }
    }
}
