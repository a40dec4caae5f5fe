using System.Windows.Controls;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBSystemMaintainer
{
    /// <summary>
    /// Interaction logic for HOBGroupNationalityDetailsTabView.xaml
    /// </summary>
    public partial class HOBGroupNationalityDetailsTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the HOBGroupNationalityDetailsTabView class.
        /// </summary>
        public HOBGroupNationalityDetailsTabView()
        {
            // This tab is not registered in ModuleInit, so it is only reached by being embedded in
            // another view's XAML.
            this.InitializeComponent();
        }
    }
}
