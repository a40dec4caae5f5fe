/*
 * Code-behind for a WPF user control that holds no state; construction just builds its layout from
 * XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for DuplicateSpareStockTabView.xaml
    /// </summary>
    public partial class DuplicateSpareStockTabView : UserControl
    {
        public DuplicateSpareStockTabView()
        {
            InitializeComponent();
        }
    }
}
