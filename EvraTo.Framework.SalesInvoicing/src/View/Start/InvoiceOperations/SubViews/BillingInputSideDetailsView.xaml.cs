/*
 * Code-behind for a user control whose content comes entirely from its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for BillingInputSideDetailsView.xaml
    /// </summary>
    public partial class BillingInputSideDetailsView : UserControl
    {
        public BillingInputSideDetailsView()
        {
            // This loads the XAML-declared elements, so none of them exists before this call.
            InitializeComponent();
        }
    }
}
