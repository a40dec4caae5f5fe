using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start
{
	/// <summary>
	/// Interaction logic for HotelDefectDashboardView.xaml
	/// </summary>
	public partial class HotelDefectDashboardView : UserControl
	{
		/// <summary>
		/// Kept empty on purpose so dashboard data and commands come only through the DataContext
		/// view model.
		/// </summary>
		public HotelDefectDashboardView()
		{
			this.InitializeComponent();
		}
	}
}
