using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob.NonCBM
{
    /// <summary>
    /// Form that captures related configuration information for a Non Condition Based job
    /// </summary>
    public partial class NonConditionBasedJobView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NonConditionBasedJobView"/> class.
        /// </summary>
        public NonConditionBasedJobView()
        {
            // InitializeComponent loads the XAML and assigns the named element fields such as
            // GridViewSpareRequired and ToolbarNonCBMTask. Any code that touches those elements
            // must run after this call, or they are still null.
            this.InitializeComponent();
        }

        private void GridViewSpareRequired_PreviewQueryContinueDrag(object sender, System.Windows.QueryContinueDragEventArgs e)
        {
        }
    }
}
