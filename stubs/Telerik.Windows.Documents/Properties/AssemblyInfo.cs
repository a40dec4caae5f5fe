// Stand-in for Telerik's flow-document library: assembly attributes (XAML namespace map, friends that build documents).
using System.Runtime.CompilerServices;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: InternalsVisibleTo("Telerik.Windows.Documents.FormatProviders.Html")]
[assembly: InternalsVisibleTo("Telerik.Windows.Documents.FormatProviders.OpenXml")]
