/*
 * A WPF user control built entirely from its XAML, with no event handlers or state in this class.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PostFixtureARInvoiceDetails
{
    /// <summary>
    /// Interaction logic for PFARInvoiceMemoDetailView.xaml
    /// </summary>
    public partial class PFARInvoiceMemoDetailView : UserControl
    {
        public PFARInvoiceMemoDetailView()
        {
            // Loads the XAML markup into this control, so named elements are not available before
            // it runs.
            this.InitializeComponent();
        }
    }
}
