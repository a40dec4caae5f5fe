/*
 * Code-behind for a WPF user control that loads its XAML-defined content and passes hyperlink
 * navigation requests to a shared helper.
 */
using EvraTo.Framework.Resource.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator.InvoiceOrderDetails
{
    /// <summary>
    /// Interaction logic for EntityInvoiceDetailLineTabView.xaml
    /// </summary>
    public partial class EntityInvoiceDetailLineTabView : UserControl
    {
        public EntityInvoiceDetailLineTabView()
        {
            InitializeComponent();
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The cast assumes the sender is a Hyperlink and throws InvalidCastException
            // otherwise; the event arguments are ignored.
            HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
        }
    }
}
