/*
 * Partial-class half of a WPF user control; the XAML supplies all content, and this side only runs
 * generated initialisation.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.View.EntityInvoiceDetails
{
    /// <summary>
    /// Interaction logic for EntityInvoiceAuditTabView.xaml
    /// </summary>
    public partial class EntityInvoiceAuditTabView : UserControl
    {
        public EntityInvoiceAuditTabView()
        {
            // Builds the visual tree declared in markup; it must run before any named element is
            // touched.
            InitializeComponent();
        }
    }
}
