namespace EvraTo.Framework.CrewHOB.View.Start.DataTemplates
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for StartDataTemplates.xaml.
    /// </summary>
    public partial class StartDataTemplates : ResourceDictionary
    {

    }
}
