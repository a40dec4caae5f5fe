/*
 * Code-behind for a WPF user control; all of its visible content comes from its XAML.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.View.DrillsAndCampaign
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

	/// <summary>
	/// Interaction logic for HSEQMgrDrillsAndCampaingActivitiesListView.xaml
	/// </summary>
	public partial class HSEQMgrDrillsAndCampaingActivitiesListView : UserControl
    {
		public HSEQMgrDrillsAndCampaingActivitiesListView()
		{
			// Loads the markup so the named elements exist before use.
			InitializeComponent();
		}
	}
}
