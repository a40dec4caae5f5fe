namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.ReleaseVersionHistory
{
    using EvraTo.Framework.Resource.CommonHelpers;
    using EvraTo.Framework.Resource.CommonHelpers.GridView;
    using EvraTo.Framework.Resource.CommonHelpers.Theme;
    using EvraTo.Framework.Resource.ErrorHandling;

    /// <summary>
    /// Interaction logic for ReleaseVersionHistoryView.xaml
    /// </summary>
    public partial class ReleaseVersionHistoryView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReleaseVersionHistoryView"/> class.
        /// </summary>
        public ReleaseVersionHistoryView()
        {
            // InitializeComponent creates the search box, the toolbar, the history grid and its
            // context menu, so this call must run before any of those elements are touched.
            this.InitializeComponent();
        }
    }
}
