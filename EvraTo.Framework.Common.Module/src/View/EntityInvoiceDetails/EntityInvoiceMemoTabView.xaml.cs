/*
 * A WPF user control whose code-behind only loads its XAML markup when it is constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.EntityInvoiceDetails
{
    /// <summary>
    /// Interaction logic for EntityInvoiceMemoTabView.xaml
    /// </summary>
    public partial class EntityInvoiceMemoTabView : UserControl
    {
        public EntityInvoiceMemoTabView()
        {
            // Without this call the control would show nothing, because its content comes only
            // from the XAML.
            this.InitializeComponent();
        }
    }
}
