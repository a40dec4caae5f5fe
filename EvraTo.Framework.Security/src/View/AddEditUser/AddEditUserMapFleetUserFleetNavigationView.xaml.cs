/*
 * Constructing this view only loads its XAML markup; it has no code-behind logic.
 */
namespace EvraTo.Framework.Security.View.AddEditUser;

public partial class AddEditUserMapFleetUserFleetNavigationView
{
    public AddEditUserMapFleetUserFleetNavigationView()
    {
        InitializeComponent();
    }
}
