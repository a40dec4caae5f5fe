namespace EvraTo.Framework.PlannedMaintenance.View.Start.Jobs.MapJobComponentsWizard
{
	/// <summary>
	/// Interaction logic for ViewUnmapComponentsForJobsView.xaml
	/// </summary>
	public partial class ViewUnmapComponentsForJobsView
	{
		/// <summary>
		/// The layout, columns and named controls are declared only in
		/// ViewUnmapComponentsForJobsView.xaml.
		/// </summary>
		public ViewUnmapComponentsForJobsView()
		{
			// Must run first; named controls stay null until it does.
			this.InitializeComponent();
		}
	}
}
