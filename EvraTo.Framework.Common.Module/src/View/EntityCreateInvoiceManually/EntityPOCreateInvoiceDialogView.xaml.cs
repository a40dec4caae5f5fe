/*
 * WPF user control; its constructor only loads the XAML layout and adds no other logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.EntityCreateInvoiceManually
{
    public partial class EntityPOCreateInvoiceDialogView : UserControl
    {
        public EntityPOCreateInvoiceDialogView()
        {
            this.InitializeComponent();
        }
    }
}
