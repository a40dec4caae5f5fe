namespace EvraTo.Framework.Dashboard.HSEQManager.View.DrillsAndCampaign
{
	using System.Windows.Controls;
	using System.Windows.Markup;

	public partial class HSEQMgrDrillsAndCampaignActivitiesView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the HSEQMgrDrillsAndCampaignActivitiesView class.
		/// </summary>
		public HSEQMgrDrillsAndCampaignActivitiesView()
		{
			// Builds the tab border and the content area that hosts the drill and campaign list.
			this.InitializeComponent();
		}
	}
}
