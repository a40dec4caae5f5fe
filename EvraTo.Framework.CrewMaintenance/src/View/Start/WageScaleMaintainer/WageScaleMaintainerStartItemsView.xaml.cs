using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.WageScaleMaintainer
{
    /// <summary>
    /// Interaction logic for WageScaleMaintainerStartItemsView.xaml
    /// </summary>
    public partial class WageScaleMaintainerStartItemsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of WageScaleMaintainerStartItemsView class.
        /// </summary>
        public WageScaleMaintainerStartItemsView()
        {
            // Loads the markup-defined layout and bindings; removing this call leaves the control
            // empty at run time.
            this.InitializeComponent();
        }
    }
}
