/*
 * Code-behind for a WPF user control whose constructor only loads the control's XAML content
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PCInventory.View.Start.AddPcInventory
{
    /// <summary>
    /// Interaction logic for GeneralDetailsTabView.xaml
    /// </summary>
    public partial class GeneralDetailsTabView : UserControl
    {
        public GeneralDetailsTabView()
        {
            this.InitializeComponent();
        }
    }
}
