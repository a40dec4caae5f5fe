/*
 * Code-behind for a WPF UserControl with no logic, whose constructor only loads its XAML-defined
 * layout through InitializeComponent.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.EntityProjectCode
{
    using System.Windows.Controls;

    public partial class EntityProjectCodeDialogView : UserControl
    {
        public EntityProjectCodeDialogView()
        {
            this.InitializeComponent();
        }
    }
}
