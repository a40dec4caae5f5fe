/*
 * Code-behind for a WPF UserControl. Its constructor calls InitializeComponent, which loads the
 * layout declared in the matching XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View
{
    /// <summary>
    /// Interaction logic for SalesInvoicingStartView.xaml
    /// </summary>
    public partial class SalesInvoicingStartView : UserControl
    {
        public SalesInvoicingStartView()
        {
            InitializeComponent();
        }
    }
}
