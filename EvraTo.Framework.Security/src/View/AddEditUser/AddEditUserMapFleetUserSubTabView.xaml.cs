namespace EvraTo.Framework.Security.View.AddEditUser;
/// <summary>
/// Interaction logic for AddEditUserMapFleetUserSubTabView.xaml
/// </summary>
public partial class AddEditUserMapFleetUserSubTabView
{
    public AddEditUserMapFleetUserSubTabView()
    {
        // Toolbar buttons and GridView remain null until this call loads the markup.
        InitializeComponent();
    }
}
