namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for WorkHistorySideFilterView.xaml
    /// </summary>
    public partial class WorkHistorySideFilterView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkHistorySideFilterView"/> class.
        /// </summary>
        public WorkHistorySideFilterView()
        {
            // InitializeComponent must run first so the vessel lookup, its columns and the vessel
            // tree exist before anything binds to them.
            this.InitializeComponent();
        }
    }
}
