/*
 * Code-behind for a WPF user control with no state or handlers; its controls and bindings are
 * defined in XAML.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Input;

namespace EvraTo.Framework.Common.Module.View.EntityCreateInvoiceManually
{
    /// <summary>
    /// Interaction logic for EntityPOAddEditRecoveryDialogView.xaml
    /// </summary>
    public partial class EntityPOAddEditRecoveryDialogView : UserControl
    {
        public EntityPOAddEditRecoveryDialogView()
        {
            // Parses the XAML and attaches its content to this instance.
            InitializeComponent();
        }
    }
}
