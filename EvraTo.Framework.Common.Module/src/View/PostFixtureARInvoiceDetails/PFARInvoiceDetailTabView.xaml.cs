/*
 * A WPF user control defined wholly by its XAML markup, with only the standard constructor in this
 * class.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PostFixtureARInvoiceDetails
{
    /// <summary>
    /// Interaction logic for PFARInvoiceDetailTabView.xaml
    /// </summary>
    public partial class PFARInvoiceDetailTabView : UserControl
    {
        public PFARInvoiceDetailTabView()
        {
            // Loads the XAML content; named elements from the markup are null until this call
            // returns.
            this.InitializeComponent();
        }
    }
}
