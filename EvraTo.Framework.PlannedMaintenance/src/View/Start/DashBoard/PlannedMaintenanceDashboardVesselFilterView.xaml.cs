/*
 * Code-behind for a WPF user control with no logic of its own; its constructor only loads the
 * companion XAML markup that defines the control's content.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.DashBoard
{
    /// <summary>
    /// Interaction logic for PlannedMaintenanceDashboardVesselFilterView.xaml
    /// </summary>
    public partial class PlannedMaintenanceDashboardVesselFilterView : UserControl
	{
		public PlannedMaintenanceDashboardVesselFilterView()
		{
			// Runs before anything else so that the elements named in the markup exist.
			this.InitializeComponent();
		}
    }
}
