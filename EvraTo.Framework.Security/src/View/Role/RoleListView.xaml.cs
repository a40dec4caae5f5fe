using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Role
{
    /// <summary>
    /// Interaction logic for RoleListView.xaml
    /// </summary>
    public partial class RoleListView
    {
        #region Constructor

        /// <summary>
        ///  Initializes a new instance of the <see cref="RoleListView"/> class.
        /// </summary>
        public RoleListView()
        {
            // No base class is named here, so the base comes from the markup root, UserControl.
            // Both partial parts must agree on it.
            InitializeComponent();
        }

        #endregion
    }
}
