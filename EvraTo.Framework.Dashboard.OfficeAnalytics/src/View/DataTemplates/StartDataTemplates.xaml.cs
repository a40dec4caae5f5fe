using System.Windows;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View.DataTemplates
{
    /// <summary>
    /// Interaction logic for StartDataTemplates.xaml
    /// </summary>
    public partial class StartDataTemplates : ResourceDictionary
    {
    }
}
