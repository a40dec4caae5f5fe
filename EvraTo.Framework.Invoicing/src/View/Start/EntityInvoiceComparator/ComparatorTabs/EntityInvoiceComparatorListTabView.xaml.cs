/*
 * Code-behind for a UserControl whose content is declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator.ComparatorTabs
{
    /// <summary>
    /// Interaction logic for EntityInvoiceComparatorListTabView.xaml
    /// </summary>
    public partial class EntityInvoiceComparatorListTabView : UserControl
    {
        public EntityInvoiceComparatorListTabView()
        {
            // Builds the XAML content; named elements stay null until this runs.
            this.InitializeComponent();
        }
    }
}
