using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs
{
    /// <summary>
    /// Interaction logic for AddJobsView.xaml
    /// </summary>
    public partial class AddJobsView : UserControl
    {
        public AddJobsView()
        {
            // Builds the named elements declared in the XAML; they are null until this call
            // returns.
            InitializeComponent();
        }
    }
}
