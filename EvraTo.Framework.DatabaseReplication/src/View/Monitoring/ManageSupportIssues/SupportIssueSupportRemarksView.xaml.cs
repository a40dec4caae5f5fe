namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.ManageSupportIssues
{
    public partial class SupportIssueSupportRemarksView { public SupportIssueSupportRemarksView() { InitializeComponent(); } }
}
