/*
 * Partial code-behind for a WPF user control, joined at compile time with the class generated from
 * its XAML, and holding only the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoiceTemplate
{
    /// <summary>
    /// Interaction logic for VesselSalesInvoiceTemplateStartView.xaml
    /// </summary>
    public partial class VesselSalesInvoiceTemplateStartView : UserControl
    {
        public VesselSalesInvoiceTemplateStartView()
        {
            // Any code added to this constructor must come after this call to see the named
            // elements.
            InitializeComponent();
        }
    }
}
