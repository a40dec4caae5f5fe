// Stand-in assembly attributes: the data presenter XAML namespace that this tree's runtime-parsed cell templates use.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://infragistics.com/DataPresenter", "Infragistics.Windows.DataPresenter")]
