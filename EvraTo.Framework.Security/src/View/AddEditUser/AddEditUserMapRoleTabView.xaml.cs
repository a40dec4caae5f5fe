/*
 * Code-behind for the role mapping tab view; its constructor just loads the layout declared in
 * XAML.
 */
#pragma warning disable CS1591

namespace EvraTo.Framework.Security.View.AddEditUser
{
    /// <summary>
    /// Interaction logic for AddEditUserMapRoleTabView.xaml
    /// </summary>
    public partial class AddEditUserMapRoleTabView
    {
        public AddEditUserMapRoleTabView()
        {
            InitializeComponent();
        }
    }
}
