/*
 * Code-behind for a WPF user control whose only code builds the layout defined in its XAML.
 */
namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceSearch
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EntityInvoiceSearchDetailsView.xaml
    /// </summary>
    public partial class EntityInvoiceSearchDetailsView : UserControl
    {
        public EntityInvoiceSearchDetailsView()
        {
            // Loads the XAML markup; without it the control has no content.
            this.InitializeComponent();
        }
    }
}
