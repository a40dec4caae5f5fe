using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.User
{
    /// <summary>
    /// Interaction logic for MapRolesToUserView.xaml.
    /// </summary>
    public partial class MapRolesToUserView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapRolesToUserView" /> class.
        /// </summary>
        public MapRolesToUserView()
        {
            // Loads the markup and assigns named elements such as GridViewRolesList, so nothing
            // may touch them before this call.
            this.InitializeComponent();
        }
    }
}
