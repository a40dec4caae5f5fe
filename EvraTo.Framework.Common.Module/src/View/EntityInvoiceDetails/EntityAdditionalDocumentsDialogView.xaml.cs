/*
 * Code-behind for a WPF user control whose layout and bindings live entirely in the paired XAML
 * markup; it adds no behaviour.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.View.EntityInvoiceDetails
{
    /// <summary>
    /// Interaction logic for EntityAdditionalDocumentsDialogView.xaml
    /// </summary>
    public partial class EntityAdditionalDocumentsDialogView : UserControl
    {
        public EntityAdditionalDocumentsDialogView()
        {
            // Loads the XAML-defined element tree and named fields; without this call the control
            // renders empty.
            InitializeComponent();
        }
    }
}
