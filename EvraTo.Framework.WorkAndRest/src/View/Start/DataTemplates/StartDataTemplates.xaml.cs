using System.Windows;

namespace EvraTo.Framework.WorkAndRest.View.Start.DataTemplates
{
    /// <summary>
    /// Interaction logic for StartDataTemplates.xaml
    /// </summary>
    public partial class StartDataTemplates : ResourceDictionary
    {

    }
}
