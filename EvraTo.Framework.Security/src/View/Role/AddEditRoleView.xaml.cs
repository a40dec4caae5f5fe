using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Role
{
    /// <summary>
    /// Interaction logic for AddEditRoleView.xaml.
    /// </summary>
    public partial class AddEditRoleView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditRoleView" /> class.
        /// </summary>
        public AddEditRoleView()
        {
            // Loads the markup that creates TextBoxName and the Save and Cancel buttons; keep this
            // first.
            this.InitializeComponent();
        }
    }
}
