/*
 * Code-behind for a WPF user control that does nothing beyond loading its XAML in the constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PCInventory.View.Start.AddPcInventory
{
    /// <summary>
    /// Interaction logic for HardwareDetailsTabView.xaml
    /// </summary>
    public partial class HardwareDetailsTabView : UserControl
    {
        public HardwareDetailsTabView()
        {
            InitializeComponent();
        }
    }
}
