using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Fleet
{
    /// <summary>
    /// Interaction logic for FleetListView.xaml
    /// </summary>
    public partial class FleetListView : UserControl
    {
        public FleetListView()
        {
            // Loads the single tab control that holds the fleet list.
            InitializeComponent();
        }
    }
}
