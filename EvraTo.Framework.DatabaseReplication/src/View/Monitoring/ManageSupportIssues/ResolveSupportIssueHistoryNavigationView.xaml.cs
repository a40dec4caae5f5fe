namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.ManageSupportIssues
{
    public partial class ResolveSupportIssueHistoryNavigationView { public ResolveSupportIssueHistoryNavigationView() { InitializeComponent(); } }
}
