using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.View.Start.DataTemplates
{
    /// <summary>
    /// Interaction logic for StartDataTemplates.xaml
    /// </summary>
    public partial class StartDataTemplates : ResourceDictionary 
    {
    }
}
