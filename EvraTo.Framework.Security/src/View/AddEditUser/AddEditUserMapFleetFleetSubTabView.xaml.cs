/*
 * Code-behind that only builds the view from its XAML markup; it adds no logic.
 */
namespace EvraTo.Framework.Security.View.AddEditUser;

public partial class AddEditUserMapFleetFleetSubTabView
{
    public AddEditUserMapFleetFleetSubTabView()
    {
        InitializeComponent();
    }
}
