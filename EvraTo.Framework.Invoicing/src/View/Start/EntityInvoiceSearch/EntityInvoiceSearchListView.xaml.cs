/*
 * WPF user control code-behind that adds no logic beyond building the content declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.EntityInvoiceSearch
{
    /// <summary>
    /// Interaction logic for EntityInvoiceSearchListView.xaml
    /// </summary>
    public partial class EntityInvoiceSearchListView : UserControl
    {
        public EntityInvoiceSearchListView()
        {
            // Named XAML elements stay null until this call loads the markup.
            InitializeComponent();
        }
    }
}
