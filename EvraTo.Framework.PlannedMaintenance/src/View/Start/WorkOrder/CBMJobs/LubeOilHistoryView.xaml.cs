/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML-declared content.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.CBMJobs
{
    using System.Windows.Controls;

    using Telerik.Windows.Controls;

    using EvraTo.Framework.Resource;
    using EvraTo.Framework.Resource.Controls;

    /// <summary>
    /// Interaction logic for LubeOilHistoryView.xaml
    /// </summary>
    public partial class LubeOilHistoryView : UserControl
    {
        public LubeOilHistoryView()
        {
            // Must run in the constructor so the XAML elements exist before the control is
            // displayed.
            this.InitializeComponent();
        }
    }
}
