/*
 * Pairs a WPF user control with its XAML definition, leaving all visuals and bindings to the
 * markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.View.EntityInvoiceDetails
{
    /// <summary>
    /// Interaction logic for EntityPOInvoiceDetalLineView.xaml
    /// </summary>
    public partial class EntityPOInvoiceDetalLineView : UserControl
    {
        public EntityPOInvoiceDetalLineView()
        {
            // Generated loader that parses the XAML and connects named elements; removing it
            // leaves an empty control.
            InitializeComponent();
        }
    }
}
