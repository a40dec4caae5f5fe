namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob.CBM
{
	using System.Windows;
	using System.Windows.Controls;
	using Telerik.Windows.Controls;
	using Telerik.Windows.Controls.GridView;
	using EvraTo.Framework.Resource.Controls;
	
	/// <summary>
	/// Interaction logic for ThermographicJobView.xaml
	/// </summary>
	public partial class ThermographicJobView : UserControl
	{
		#region Constructors (1) 

		/// <summary>
		/// to create new instance of <see cref="ThermographicJobView"/> class.
		/// </summary>
		public ThermographicJobView()
		{
			// InitializeComponent loads the XAML; the component diagram and conditional trigger
			// appear only once content is assigned to their presenters.
			InitializeComponent();
		}

		#endregion Constructors 
	}
}
