/*
 * A WPF user control that only loads its XAML layout in the constructor and adds no behaviour.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.BillingInput
{
    /// <summary>
    /// Interaction logic for GenerateBillingInputTabView.xaml
    /// </summary>
    public partial class GenerateBillingInputTabView : UserControl
    {
        public GenerateBillingInputTabView()
        {
            // Builds the control's contents from its XAML; without it the control would render
            // empty.
            InitializeComponent();
        }
    }

}
