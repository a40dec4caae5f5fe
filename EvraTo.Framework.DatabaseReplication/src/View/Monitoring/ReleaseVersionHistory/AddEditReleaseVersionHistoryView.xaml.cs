namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.ReleaseVersionHistory
{
    /// <summary>
    /// Interaction logic for AddEditReleaseVersionHistoryView.xaml
    /// </summary>
    public partial class AddEditReleaseVersionHistoryView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditReleaseVersionHistoryView"/> class.
        /// </summary>
        public AddEditReleaseVersionHistoryView()
        {
            // InitializeComponent builds the version, date and active fields plus the Save and
            // Cancel buttons from the XAML.
            this.InitializeComponent();
        }
    }
}
