/*
 * Builds ManageLocationView from its markup in the constructor; besides InitializeComponent the
 * class defines no state, handlers or behaviour.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ManageLocations
{
    /// <summary>
    /// Interaction logic for ManageLocationView.xaml
    /// </summary>
    public partial class ManageLocationView : UserControl
    {
        public ManageLocationView()
        {
            InitializeComponent();
        }
    }
}
