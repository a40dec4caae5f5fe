using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start
{
	/// <summary>
	/// Interaction logic for CrewEarningAndDedutionDetailsView.xaml
	/// </summary>
	public partial class CrewEarningAndDedutionDetailsView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of <see cref="CrewEarningAndDedutionDetailsView"/>.
		/// </summary>
		public CrewEarningAndDedutionDetailsView()
		{
			// Loads the markup and sets the named fields; any code touching GridViewCrewDetails or
			// the toolbar must follow this call.
			this.InitializeComponent();
		}
	}
}
