/*
 * Code-behind for a WPF user control that just calls InitializeComponent to load its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PCInventory.View.Start.AddPcInventory
{
    /// <summary>
    /// Interaction logic for WindowsUpdateTabView.xaml
    /// </summary>
    public partial class WindowsUpdateTabView : UserControl
    {
        public WindowsUpdateTabView()
        {
            this.InitializeComponent();
        }
    }
}
