/*
 * Code-behind for a WPF user control whose content is declared entirely in the paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator
{
    /// <summary>
    /// Interaction logic for EntityComparatorListSideDetailsView.xaml
    /// </summary>
    public partial class EntityComparatorListSideDetailsView : System.Windows.Controls.UserControl
    {
        public EntityComparatorListSideDetailsView()
        {
            // Builds the XAML-declared elements before anything else touches them.
            InitializeComponent();
        }
    }
}
