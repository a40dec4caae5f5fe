namespace EvraTo.Framework.PlannedMaintenance.View.Start.Jobs.ImportJobs
{
	/// <summary>
	/// Interaction logic for BulkImportJobsDialogView.xaml
	/// </summary>
	public partial class BulkImportJobsDialogView
	{
		/// <summary>
		/// The named grid, toolbar buttons and counters come only from the XAML.
		/// </summary>
		public BulkImportJobsDialogView()
		{
			// Must run before any named control is used.
			this.InitializeComponent();
		}
	}
}
