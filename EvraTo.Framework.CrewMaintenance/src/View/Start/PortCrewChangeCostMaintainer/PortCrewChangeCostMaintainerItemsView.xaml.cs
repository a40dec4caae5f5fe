/*
 * A WPF user control whose code-behind adds no behavior of its own beyond loading its XAML markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.PortCrewChangeCostMaintainer
{
    /// <summary>
    /// Interaction logic for PortCrewChangeCostMaintainerItemsView.xaml
    /// </summary>
    public partial class PortCrewChangeCostMaintainerItemsView : UserControl
    {
        public PortCrewChangeCostMaintainerItemsView()
        {
            // Has to run first, so the elements declared in the markup exist before anything
            // touches them.
            InitializeComponent();
        }
    }
}
