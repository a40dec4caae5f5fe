/*
 * WPF user control code-behind; the constructor only loads the markup, so the layout comes from
 * XAML.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for MasterInvAutoCustListView.xaml
    /// </summary>
    public partial class MasterInvAutoCustListView : UserControl
    {
        public MasterInvAutoCustListView()
        {
            // Without this call the XAML-declared content would not appear.
            InitializeComponent();
        }
    }
}
