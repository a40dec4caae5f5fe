/*
 * WPF user control defined wholly by its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceSearch
{
    /// <summary>
    /// Interaction logic for EntityHeaderSearchListView.xaml
    /// </summary>
    public partial class EntityHeaderSearchListView : UserControl
    {
        public EntityHeaderSearchListView()
        {
            // Code that touches named elements must come after this call.
            InitializeComponent();
        }
    }
}
