namespace EvraTo.Framework.Common.Module.View
{
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for SiteLookupView.xaml
	/// </summary>
	public partial class SiteLookupView : UserControl
	{
		/// <summary>
		/// Builds the site name and type filters and result grid from XAML.
		/// </summary>
		public SiteLookupView()
		{
			this.InitializeComponent();
		}
	}
}
