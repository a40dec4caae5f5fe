/*
 * WPF user control code-behind with no logic beyond loading its XAML layout.
 */
#region using directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.Security.View.AddEditUser
{
    /// <summary>
    /// Interaction logic for AddEditUserDetailsTabView.xaml
    /// </summary>
    public partial class AddEditUserDetailsTabView : UserControl
    {
        public AddEditUserDetailsTabView()
        {
            // Must run before any named element from the markup is used.
            InitializeComponent();
        }
    }
}
