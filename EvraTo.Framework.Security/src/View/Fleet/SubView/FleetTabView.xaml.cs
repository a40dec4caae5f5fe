using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Fleet.SubView
{
    /// <summary>
    /// Interaction logic for FleetTabView.xaml
    /// </summary>
    public partial class FleetTabView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; GridViewFleetList and other named fields are set by
        /// InitializeComponent.
        /// </summary>
        public FleetTabView()
        {
            InitializeComponent();
        }
    }
}
