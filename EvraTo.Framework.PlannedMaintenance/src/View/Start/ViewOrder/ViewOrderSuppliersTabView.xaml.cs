/*
 * Code-behind for a WPF suppliers tab control whose constructor only loads the XAML-defined layout
 * and adds no further logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder
{
    /// <summary>
    /// Interaction logic for ViewOrderSuppliersTabView.xaml
    /// </summary>
    public partial class ViewOrderSuppliersTabView : UserControl
    {
        public ViewOrderSuppliersTabView()
        {
            InitializeComponent();
        }
    }
}
