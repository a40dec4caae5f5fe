/*
 * Code-behind for a WPF user control whose only work is loading its XAML layout at construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceSearch
{
    /// <summary>
    /// Interaction logic for EntityOcrSearchListView.xaml
    /// </summary>
    public partial class EntityOcrSearchListView : UserControl
    {
        public EntityOcrSearchListView()
        {
            // Any code touching named elements must come after this markup load.
            InitializeComponent();
        }
    }
}
