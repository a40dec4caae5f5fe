/*
 * Plain WPF user control: constructing it loads its XAML layout and nothing else, and it keeps no
 * state.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.EntityCreateInvoiceManually
{
    public partial class EntityPOEditRechargeDialogView : UserControl
    {
        public EntityPOEditRechargeDialogView()
        {
            this.InitializeComponent();
        }
    }
}
