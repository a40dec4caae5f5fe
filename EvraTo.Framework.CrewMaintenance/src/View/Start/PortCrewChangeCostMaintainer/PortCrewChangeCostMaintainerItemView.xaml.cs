/*
 * Code-behind for a WPF user control; the only work done is loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.PortCrewChangeCostMaintainer
{
    /// <summary>
    /// Interaction logic for PortCrewChangeCostMaintainerItemView.xaml
    /// </summary>
    public partial class PortCrewChangeCostMaintainerItemView : UserControl
    {
        public PortCrewChangeCostMaintainerItemView()
        {
            // Builds the control's content from markup; named elements are only usable after this
            // returns.
            InitializeComponent();
        }
    }
}
