using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Fleet.OfficeFleetAddEdit
{
	/// <summary>
	/// Interaction logic for AddEditOfficeFleetView.xaml
	/// </summary>
	public partial class AddEditOfficeFleetView : UserControl
	{
		/// <summary>
		/// View for AddEditOfficeFleetViewModel. All behaviour is in the view model.
		/// </summary>
		public AddEditOfficeFleetView()
		{
			InitializeComponent();
		}
	}
}
