namespace EvraTo.Framework.Common.Module.View
{
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for VesselLookupForInsuranceView.xaml
	/// </summary>
	public partial class VesselLookupForInsuranceView : UserControl
	{
		/// <summary>
		/// Builds the name and status filters, result grid and Select/Cancel buttons.
		/// </summary>
		public VesselLookupForInsuranceView()
		{
			this.InitializeComponent();
		}
	}
}
