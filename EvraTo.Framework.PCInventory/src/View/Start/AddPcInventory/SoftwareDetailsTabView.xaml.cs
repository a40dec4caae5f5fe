/*
 * Code-behind for a WPF user control whose only work is building its XAML-defined content when
 * constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PCInventory.View.Start.AddPcInventory
{
    /// <summary>
    /// Interaction logic for SoftwareDetailsTabView.xaml
    /// </summary>
    public partial class SoftwareDetailsTabView : UserControl
    {
        public SoftwareDetailsTabView()
        {
            this.InitializeComponent();
        }
    }
}
