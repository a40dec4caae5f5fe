/*
 * Code-behind for a WPF user control that adds no behavior beyond loading the elements declared in
 * its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator
{
    /// <summary>
    /// Interaction logic for EntityComparatorSummaryView.xaml
    /// </summary>
    public partial class EntityComparatorSummaryView : UserControl
    {
        public EntityComparatorSummaryView()
        {
            InitializeComponent();
        }
    }
}
