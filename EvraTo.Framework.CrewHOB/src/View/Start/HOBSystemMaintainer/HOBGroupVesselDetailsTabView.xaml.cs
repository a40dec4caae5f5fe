using System.Windows;
using Telerik.Windows.Controls;
using UserControl = System.Windows.Controls.UserControl;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBSystemMaintainer
{
    /// <summary>
    /// Interaction logic for HOBGroupVesselDetailsTabView.xaml
    /// </summary>
    public partial class HOBGroupVesselDetailsTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HOBGroupVesselDetailsTabView"/> class.
        /// </summary>
        public HOBGroupVesselDetailsTabView()
        {
            // Loads the XAML, so the vessel grids, toolbars and search box exist only after this
            // call; named fields are null before it.
            InitializeComponent();
        }
    }
}
