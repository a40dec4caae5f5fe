/*
 * WPF user control defined by its XAML markup alone, with no behaviour added in code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder
{
    /// <summary>
    /// Interaction logic for ViewOrderDeliveryTabView.xaml
    /// </summary>
    public partial class ViewOrderDeliveryTabView : UserControl
    {
        public ViewOrderDeliveryTabView()
        {
            // Builds the elements declared in the XAML; until this runs, the control has no
            // content.
            InitializeComponent();
        }
    }
}
