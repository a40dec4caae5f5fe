using System.Windows.Controls;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBSystemMaintainer
{
    /// <summary>
    /// Interaction logic for HOBGroupUserDetailsTabView.xaml
    /// </summary>
    public partial class HOBGroupUserDetailsTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the HOBGroupUserDetailsTabView class.
        /// </summary>
        public HOBGroupUserDetailsTabView()
        {
            // This tab is not registered in ModuleInit, so it is only reached by being embedded in
            // another view's XAML.
            this.InitializeComponent();
        }
    }
}
