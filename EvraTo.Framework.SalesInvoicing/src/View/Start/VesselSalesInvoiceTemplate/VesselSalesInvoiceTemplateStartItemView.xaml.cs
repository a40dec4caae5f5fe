/*
 * Code-behind for a WPF user control whose whole layout comes from its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoiceTemplate
{
    /// <summary>
    /// Interaction logic for VesselSalesInvoiceTemplateStartItemView.xaml
    /// </summary>
    public partial class VesselSalesInvoiceTemplateStartItemView : UserControl
    {
        public VesselSalesInvoiceTemplateStartItemView()
        {
            // Builds the element tree from the XAML; without this call the control stays empty.
            InitializeComponent();
        }
    }
}
