/*
 * Code-behind for an edit view whose constructor loads its XAML layout.
 */
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator.EditEntityComparator
{
    /// <summary>
    /// Interaction logic for EditEntityComparatorView.xaml
    /// </summary>
    public partial class EditEntityComparatorView
    {
        public EditEntityComparatorView()
        {
            // Loads the markup so its controls exist before they are used.
            this.InitializeComponent();
        }
    }
}
