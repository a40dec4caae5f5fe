/*
 * Code-behind for a WPF user control; its content is declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SubViews
{
    /// <summary>
    /// Interaction logic for ShipSpecificTargetView.xaml
    /// </summary>
    public partial class ShipSpecificTargetView : UserControl
    {
        public ShipSpecificTargetView()
        {
            // Creates the element tree from the markup when the control is built.
            this.InitializeComponent();
        }
    }
}
