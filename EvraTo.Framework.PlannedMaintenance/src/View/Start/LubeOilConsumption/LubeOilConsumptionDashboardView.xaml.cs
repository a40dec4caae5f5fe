/*
 * WPF code-behind for the lube oil consumption dashboard. The class body only loads its XAML, so
 * any layout or behaviour lies in the markup, while the attributes give the view name and path
 * constant, header label, help path and a None footer mode.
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
using System.IO;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    /// <summary>
    /// Interaction logic for LubeOilConsumptionDashboardView.xaml
    /// </summary>
    [VControlMetadata(Name = StringLiterals.View.LubeOilConsumptionDashboardView, Path = ViewLiterals.LubeOilConsumptionDashboardView)]
    [VHeader(
    Label = StringLiterals.Header.Label, HelpPath = StringLiterals.Header.HelpPath)]
    [VFooter(Mode = VFooterMode.None)]
    public partial class LubeOilConsumptionDashboardView : UserControl
    {
        public LubeOilConsumptionDashboardView()
        {
            // Loads the dashboard markup into this instance.
            InitializeComponent();
        }
    }
}
