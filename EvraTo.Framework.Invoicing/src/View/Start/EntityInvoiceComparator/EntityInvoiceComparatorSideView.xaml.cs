using Unity;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator
{
    /// <summary>
    /// Interaction logic for EntityInvoiceComparatorSideView.xaml
    /// </summary>
    public partial class EntityInvoiceComparatorSideView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public EntityInvoiceComparatorSideView()
        {
            // Loads the entity lookup and comparator tree from XAML; neither control exists until
            // this call returns.
            InitializeComponent();
        }
    }
}
