namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.SimultaneousJobs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SimultaneousJobsDialogView.xaml.
    /// </summary>
    public partial class SimultaneousJobsDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimultaneousJobsDialogView"/> class.
        /// </summary>
        public SimultaneousJobsDialogView()
        {
            // Builds the dialog tree, including BusyIndicator wrapping GridMain, so the
            // simultaneous jobs grid exists afterwards.
            this.InitializeComponent();
        }
    }
}
