namespace EvraTo.Framework.Common.Module.View
{
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for VesselCompanyLookupView.xaml
	/// </summary>
	public partial class VesselCompanyLookupView : UserControl
	{
		/// <summary>
		/// Builds the company search, result grid and Select/Cancel buttons from the XAML.
		/// </summary>
		public VesselCompanyLookupView()
		{
			this.InitializeComponent();
		}
	}
}
