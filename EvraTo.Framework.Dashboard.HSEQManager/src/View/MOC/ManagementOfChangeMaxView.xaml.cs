namespace EvraTo.Framework.Dashboard.HSEQManager.View.MOC
{
	using System.Windows.Controls;
	using System.Windows.Markup;

	public partial class ManagementOfChangeMaxView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the ManagementOfChangeMaxView class.
		/// </summary>
		public ManagementOfChangeMaxView()
		{
			// Builds the MOC grid and its nine named columns from XAML; they are null until this
			// runs.
			this.InitializeComponent();
		}
	}
}
