// Stand-in for Telerik Reporting's report viewer: how the viewer shows a report.
namespace Telerik.Reporting
{
    public enum ViewMode
    {
        Interactive,
        PrintPreview
    }
}
