/*
 * MapInventoryLocationView only loads its markup through InitializeComponent in the constructor,
 * adding no fields, event handlers or logic of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ManageLocations
{
    /// <summary>
    /// Interaction logic for MapInventoryLocationView.xaml
    /// </summary>
    public partial class MapInventoryLocationView : UserControl
    {
        public MapInventoryLocationView()
        {
            InitializeComponent();
        }
    }
}
