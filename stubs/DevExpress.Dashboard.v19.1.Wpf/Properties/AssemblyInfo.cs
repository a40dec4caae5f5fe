// Stand-in assembly attributes: the dashboard XAML namespace, and the helper assembly that overrides the viewer's internal members.
using System.Runtime.CompilerServices;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/dashboard", "DevExpress.DashboardWpf")]
[assembly: InternalsVisibleTo("DevExpress.DashboardWpf.Internal")]
