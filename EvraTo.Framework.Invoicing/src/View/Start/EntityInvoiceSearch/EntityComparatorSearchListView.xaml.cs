/*
 * Code-behind for a WPF user control that holds no logic beyond loading its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceSearch
{
    /// <summary>
    /// Interaction logic for EntityComparatorSearchListView.xaml
    /// </summary>
    public partial class EntityComparatorSearchListView : UserControl
    {
        public EntityComparatorSearchListView()
        {
            // Named elements are null until this runs.
            InitializeComponent();
        }
    }
}
