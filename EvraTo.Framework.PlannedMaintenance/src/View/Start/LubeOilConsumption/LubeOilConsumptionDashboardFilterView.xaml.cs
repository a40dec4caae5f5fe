/*
 * WPF code-behind for the dashboard filter control. It holds no logic beyond loading its XAML, and
 * its attributes supply the view name and path constant, header label, help path and a None footer
 * mode.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using EvraTo.Framework.Resource.Property;
using EvraTo.Framework.Resource.View;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    /// <summary>
    /// Interaction logic for LubeOilConsumptionDashboardFilterView.xaml
    /// </summary>
    [VControlMetadata(Name = StringLiterals.View.LubeOilConsumptionDashboardFilterView, Path = ViewLiterals.LubeOilConsumptionDashboardFilterView)]
    [VHeader(
    Label = StringLiterals.Header.Label, HelpPath = StringLiterals.Header.HelpPath)]
    [VFooter(Mode = VFooterMode.None)]
    public partial class LubeOilConsumptionDashboardFilterView : UserControl
    {
        public LubeOilConsumptionDashboardFilterView()
        {
            // Builds this control's visual tree from its XAML.
            InitializeComponent();
        }
    }
}
