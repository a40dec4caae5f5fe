/*
 * WPF code-behind that only builds the control from its XAML. Its attributes tag it with a view
 * name and path constant, a header label and help path, and a footer mode of None.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Property;
using EvraTo.Framework.Resource.View;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    /// <summary>
    /// Interaction logic for ApproveLubeOilMonthlyReportView.xaml
    /// </summary>
    [VControlMetadata(Name = StringLiterals.View.ApproveLubeOilMonthlyReportView, Path = ViewLiterals.ApproveLubeOilMonthlyReportView)]
    [VHeader(
    Label = StringLiterals.Header.Label, HelpPath = StringLiterals.Header.HelpPath)]
    [VFooter(Mode = VFooterMode.None)]
    public partial class ApproveLubeOilMonthlyReportView : UserControl
    {
        public ApproveLubeOilMonthlyReportView()
        {
            // Loads the matching XAML markup into this instance and creates its named elements.
            InitializeComponent();
        }
    }
}
