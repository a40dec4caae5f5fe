namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob.CBM
{
	using System.Windows;
	using System.Windows.Controls;
	using Telerik.Windows.Controls;
	using Telerik.Windows.Controls.GridView;
	using EvraTo.Framework.Resource.Controls;
	
	/// <summary>
	/// Interaction logic for ParameteranalysisJobView.xaml
	/// </summary>
	public partial class ParameterAnalysisJobView : UserControl
	{
		#region Constructors (1) 

		/// <summary>
		/// to create new instance of <see cref="ParameterAnalysisJobView"/> class.
		/// </summary>
		public ParameterAnalysisJobView()
		{
			// InitializeComponent loads the XAML; the threshold list, conditional trigger,
			// completion and interval sections stay empty until content is placed in their
			// presenters.
			InitializeComponent();
		}

		#endregion Constructors 
	}
}
