/*
 * WPF user control code-behind with no logic beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.OrderRequistion
{
    /// <summary>
    /// Interaction logic for OrderDeliveriesView.xaml
    /// </summary>
    public partial class OrderDeliveriesView : UserControl
    {
        public OrderDeliveriesView()
        {
            // Builds the element tree declared in the XAML.
            this.InitializeComponent();
        }
    }
}
