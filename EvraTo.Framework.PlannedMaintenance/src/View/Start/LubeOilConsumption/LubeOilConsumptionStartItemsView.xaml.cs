/*
 * Code-behind for a WPF UserControl whose only logic is loading its XAML markup in the
 * constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    public partial class LubeOilConsumptionStartItemsView : UserControl
    {
        public LubeOilConsumptionStartItemsView()
        {
            // Without this call the control shows nothing, and its named elements from the markup
            // stay null.
            InitializeComponent();
        }
    }
}
