// Stand-in for the DevExpress WPF dashboard's theme key: a resource key made from a theme key value.
using System.Reflection;
using System.Windows;

namespace DevExpress.Xpf.Dashboard.Themes
{
    public class DashboardControlThemeKeyExtension : ResourceKey
    {
        public DashboardControlThemeKeys ResourceKey { get; set; }

        public override Assembly Assembly
        {
            get { return typeof(DashboardControlThemeKeyExtension).Assembly; }
        }

        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            return this;
        }

        public override bool Equals(object obj)
        {
            DashboardControlThemeKeyExtension other = obj as DashboardControlThemeKeyExtension;
            return other != null && other.ResourceKey == ResourceKey;
        }

        public override int GetHashCode()
        {
            return ResourceKey.GetHashCode();
        }
    }
}
