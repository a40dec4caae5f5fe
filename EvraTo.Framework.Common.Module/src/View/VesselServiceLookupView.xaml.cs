namespace EvraTo.Framework.Common.Module.View
{
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for VesselServiceLookupView.xaml
	/// </summary>
	public partial class VesselServiceLookupView : UserControl
	{
		/// <summary>
		/// Builds the service search box, service list grid and Select/Cancel buttons.
		/// </summary>
		public VesselServiceLookupView()
		{
			this.InitializeComponent();
		}
	}
}
