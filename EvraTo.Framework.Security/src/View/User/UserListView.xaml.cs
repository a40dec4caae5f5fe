using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.User
{
    /// <summary>
    /// Interaction logic for UserListView.xaml.
    /// </summary>
    public partial class UserListView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserListView" /> class.
        /// </summary>
        public UserListView()
        {
            // Builds the search panel, toolbar and user grid; named controls stay null until this
            // markup load completes.
            this.InitializeComponent();
        }
    }
}
