using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.RoleMaintainer.AddEditRole
{
    /// <summary>
    /// Interaction logic for AddEditTOMRoleView.xaml
    /// </summary>
    public partial class AddEditTOMRoleView : UserControl
    {
        /// <summary>
        /// Public constructor of the class
        /// </summary>
        public AddEditTOMRoleView()
        {
            // The role text box, status check box and save and cancel buttons are null until this
            // call loads the markup, so setup goes after it.
            InitializeComponent();
        }
    }
}
