using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.RoleMaintainer.MapCategoriesToRole
{
    /// <summary>
    /// Interaction logic for MapCategoriesToRoleView.xaml
    /// </summary>
    public partial class MapCategoriesToRoleView : UserControl
    {
        /// <summary>
        /// Public constructor of the class
        /// </summary>
        public MapCategoriesToRoleView()
        {
            // Loads the markup that creates the available and mapped category grids and their
            // buttons; any wiring of these must come after this line.
            InitializeComponent();
        }
    }
}
