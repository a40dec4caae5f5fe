namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob.CBM
{
	using System.Windows;
	using System.Windows.Controls;
	using Telerik.Windows.Controls;
	using Telerik.Windows.Controls.GridView;
	using EvraTo.Framework.Resource.Controls;
	
	/// <summary>
	/// Interaction logic for LubeOilJobView.xaml
	/// </summary>
	public partial class LubeOilJobView : UserControl
	{
		#region Constructors (1) 

		/// <summary>
		/// to create new instance of <see cref="LubeOilJobView"/> class.
		/// </summary>
		public LubeOilJobView()
		{
			// InitializeComponent builds the layout from the XAML and assigns every named field,
			// so code that touches those controls must run after this call.
			InitializeComponent();
		}

		#endregion Constructors 
	}
}
