// Stand-in for Telerik Reporting's report viewer: how the viewer scales pages.
namespace Telerik.Reporting
{
    public enum ScaleMode
    {
        FullPage,
        PageWidth,
        Specific
    }
}
