/*
 * Code-behind for the invoice detail user control, which loads its XAML and passes each hyperlink
 * navigation request to HyperlinkHelper.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.SubView
{
    /// <summary>
    /// Interaction logic for InvoiceDetailView.xaml
    /// </summary>
    public partial class InvoiceDetailView : UserControl
    {
        public InvoiceDetailView()
        {
            this.InitializeComponent();
        }

        #region Events
        /// <summary>
        /// RequestNavigate handler named from the markup; the sender is cast with "as", so a sender
        /// that is not a Hyperlink reaches the helper as null.
        /// </summary>
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            HyperlinkHelper.ProcessHyperlink(sender as System.Windows.Documents.Hyperlink);
        }
        #endregion
    }
}
