/*
 * Code-behind for a WPF user control whose layout and bindings live entirely in its XAML; it holds
 * no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    /// <summary>
    /// Interaction logic for LubeOilConsumptionStartView.xaml
    /// </summary>
    public partial class LubeOilConsumptionStartView : UserControl
    {
        public LubeOilConsumptionStartView()
        {
            // Builds the control's content from its XAML markup, so the control shows nothing
            // without this call.
            InitializeComponent();
        }
    }
}
