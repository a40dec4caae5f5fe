using System.Windows;

namespace EvraTo.Framework.Dashboard.MasterPlanner.View.Start.DataTemplates
{
    /// <summary>
    /// Interaction logic for StartDataTemplates.xaml
    /// </summary>
    public partial class StartDataTemplates : ResourceDictionary
    {
        /// <summary>
        /// Empty constructor that never calls InitializeComponent, so the dictionary holds no
        /// resources at all.
        /// </summary>
        public StartDataTemplates()
        {
        }
    } 
}
