using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start
{
	/// <summary>
	/// Interaction logic for HotelDefectCrewTaskView.xaml
	/// </summary>
	public partial class HotelDefectCrewTaskView : UserControl
	{
		/// <summary>
		/// Code-behind holds no logic; behaviour lives in the bound view model, keeping this view
		/// plain XAML.
		/// </summary>
		public HotelDefectCrewTaskView()
		{
			InitializeComponent();
		}
	}
}
