/*
 * WPF user control code-behind that only loads its XAML; removing the constructor call would leave
 * the control blank.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.InventoryMaintainer
{
    /// <summary>
    /// Interaction logic for InventorySystemAreaView.xaml
    /// </summary>
    public partial class InventorySystemAreaView : UserControl
    {
        public InventorySystemAreaView()
        {
            InitializeComponent();
        }
    }
}
