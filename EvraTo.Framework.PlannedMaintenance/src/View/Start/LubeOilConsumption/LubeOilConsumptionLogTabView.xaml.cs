/*
 * WPF code-behind for the consumption log tab. It carries only control metadata: a view name, a
 * path and a layout configuration page name set to the General constant, with no header or footer
 * attributes, unlike the sibling views.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.View;
using EvraTo.Framework.Resource.Property;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Serialize;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    /// <summary>
    /// Interaction logic for LubeOilConsumptionLogTabView.xaml
    /// </summary>
    [VControlMetadata(Name = StringLiterals.View.LubeOilConsumptionLogTabView, Path = ViewLiterals.LubeOilConsumptionLogTabView, LayoutConfigurationPageName = StringLiterals.Common.General)]
    public partial class LubeOilConsumptionLogTabView : UserControl
    {
        public LubeOilConsumptionLogTabView()
        {
            // Creates the elements declared in the tab's XAML.
            InitializeComponent();
        }
    }
}
