/*
 * A WPF user control whose code-behind does nothing beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.EntityInvoiceDetails
{
    /// <summary>
    /// Interaction logic for EntityInvoiceMemoDetailView.xaml
    /// </summary>
    public partial class EntityInvoiceMemoDetailView : UserControl
    {
        public EntityInvoiceMemoDetailView()
        {
            // Creates the elements declared in the XAML and connects any bindings they carry.
            this.InitializeComponent();
        }
    }
}
