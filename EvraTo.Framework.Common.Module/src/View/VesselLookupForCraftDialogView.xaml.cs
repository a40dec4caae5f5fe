namespace EvraTo.Framework.Common.Module.View
{
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for VesselLookupForCraftDialogView.xaml
	/// </summary>
	public partial class VesselLookupForCraftDialogView : UserControl
	{
		/// <summary>
		/// Builds the vessel search and seven-column grid, including management dates and offices.
		/// </summary>
		public VesselLookupForCraftDialogView()
		{
			this.InitializeComponent();
		}
	}
}
