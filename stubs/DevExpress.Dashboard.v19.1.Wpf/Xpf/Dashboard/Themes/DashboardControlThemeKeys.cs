// Stand-in for the DevExpress WPF dashboard's theme resource keys.
namespace DevExpress.Xpf.Dashboard.Themes
{
    public enum DashboardControlThemeKeys
    {
        PreviewWindowTemplate
    }
}
