/*
 * A user control with no logic of its own; its constructor only loads the layout declared in the
 * matching XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for CopyEditInvoiceNavigationView.xaml
    /// </summary>
    public partial class CopyEditInvoiceNavigationView : UserControl
    {
        public CopyEditInvoiceNavigationView()
        {
            // Builds the control's element tree from the XAML; without this call the control would
            // show nothing.
            InitializeComponent();
        }
    }
}
