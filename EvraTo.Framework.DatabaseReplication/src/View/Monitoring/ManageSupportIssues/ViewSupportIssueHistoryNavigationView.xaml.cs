namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.ManageSupportIssues
{
    public partial class ViewSupportIssueHistoryNavigationView { public ViewSupportIssueHistoryNavigationView() { InitializeComponent(); } }
}
