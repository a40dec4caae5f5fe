/*
 * EditInventoryLocationView's constructor only builds the element tree from its markup; the class
 * declares no fields, event handlers or further members.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ManageLocations
{
    /// <summary>
    /// Interaction logic for EditInventoryLocationView.xaml
    /// </summary>
    public partial class EditInventoryLocationView : UserControl
    {
        public EditInventoryLocationView()
        {
            InitializeComponent();
        }
    }
}
