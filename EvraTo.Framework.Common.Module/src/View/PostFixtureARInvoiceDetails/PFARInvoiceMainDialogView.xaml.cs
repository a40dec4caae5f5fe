/*
 * A WPF user control whose layout lives in its XAML; this partial class supplies only the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PostFixtureARInvoiceDetails
{
    /// <summary>
    /// Interaction logic for PFARInvoiceMainDialogView.xaml
    /// </summary>
    public partial class PFARInvoiceMainDialogView : UserControl
    {
        public PFARInvoiceMainDialogView()
        {
            // Creates the controls declared in the XAML, and must come before any code that
            // touches them.
            this.InitializeComponent();
        }
    }
}
