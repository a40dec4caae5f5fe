/*
 * Backs a WPF user control whose constructor only builds the elements declared in its XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO.SubViews
{
    /// <summary>
    /// Interaction logic for DisputeNonPOInvoice.xaml
    /// </summary>
    public partial class DisputeNonPOInvoice : UserControl
    {
        public DisputeNonPOInvoice()
        {
            InitializeComponent();
        }
    }
}
