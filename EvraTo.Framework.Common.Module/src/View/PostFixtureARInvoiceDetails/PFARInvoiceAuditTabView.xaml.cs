/*
 * A WPF user control whose content comes entirely from its XAML; the class adds no behaviour of
 * its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PostFixtureARInvoiceDetails
{
    /// <summary>
    /// Interaction logic for PFARInvoiceAuditTabView.xaml
    /// </summary>
    public partial class PFARInvoiceAuditTabView : UserControl
    {
        public PFARInvoiceAuditTabView()
        {
            // Builds the element tree declared in the XAML, so it must run before any named
            // element is used.
            this.InitializeComponent();
        }
    }
}
