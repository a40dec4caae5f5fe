namespace EvraTo.Framework.Dashboard.HSEQManager.View.OfficeInspectionsOD
{
	using EvraTo.Framework.Dashboard.HSEQManager.View.OfficeInspectionsOD.Layout;
	using EvraTo.Framework.Resource.Common.Behaviors;
	using System.Windows.Controls;
	using System.Windows.Markup;

	public partial class OfficeInspectionsODMaxView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the OfficeInspectionsODMaxView class.
		/// </summary>
		public OfficeInspectionsODMaxView()
		{
			// InitializeComponent loads the XAML, which attaches the layout behavior to the grid;
			// named elements are null before this call.
			InitializeComponent();
		}
	}
}
