/*
 * Code-behind for the add/edit user navigation view; the constructor only runs
 * InitializeComponent.
 */
#pragma warning disable CS1591

namespace EvraTo.Framework.Security.View.AddEditUser
{
    /// <summary>
    /// Interaction logic for AddEditUserNavigationView.xaml
    /// </summary>
    public partial class AddEditUserNavigationView
    {
        public AddEditUserNavigationView()
        {
            InitializeComponent();
        }
    }
}
