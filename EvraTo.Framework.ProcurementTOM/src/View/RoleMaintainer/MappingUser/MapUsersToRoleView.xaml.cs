using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.RoleMaintainer.MappingUser
{
    /// <summary>
    /// Interaction logic for MapUsersToRoleView.xaml
    /// </summary>
    public partial class MapUsersToRoleView : UserControl
    {
        /// <summary>
        /// Public constructor of the class
        /// </summary>
        public MapUsersToRoleView()
        {
            // Both grids, the add and remove buttons and the save and cancel buttons are assigned
            // by this call; code using them must follow it.
            InitializeComponent();
        }
    }
}
