namespace EvraTo.Framework.Common.Module.View
{
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for TechnicalVesselLookupView.xaml
	/// </summary>
	public partial class TechnicalVesselLookupView : UserControl
	{
		/// <summary>
		/// Builds the search filters, result grid and Select/Cancel buttons from the XAML.
		/// </summary>
		public TechnicalVesselLookupView()
		{
			this.InitializeComponent();
		}
	}
}
