using System.Windows.Controls;
namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentCounter
{
	/// <summary>
	/// Interaction logic for ViewMeterBrokenDataView.xaml
	/// </summary>
	public partial class ViewMeterBrokenDataView : UserControl
	{
		/// <summary>
		/// InitializeComponent builds the visual tree from XAML before anything can use it.
		/// </summary>
		public ViewMeterBrokenDataView()
		{
			InitializeComponent();
		}
	}
}
