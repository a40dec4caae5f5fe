using System.Windows.Controls;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBSystemMaintainer
{
    /// <summary>
    /// Interaction logic for HOBGroupRulesDetailsTabView.xaml
    /// </summary>
    public partial class HOBGroupRulesDetailsTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the HOBGroupRulesDetailsTabView class.
        /// </summary>
        public HOBGroupRulesDetailsTabView()
        {
            // This tab is not registered in ModuleInit, so it is only reached by being embedded in
            // another view's XAML.
            this.InitializeComponent();
        }
    }
}
