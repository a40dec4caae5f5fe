/*
 * Code-behind with no logic; its constructor only builds the XAML-defined layout.
 */
namespace EvraTo.Framework.Security.View.AddEditUser;

public partial class AddEditUserMapFleetOfficeSubTabView
{
    public AddEditUserMapFleetOfficeSubTabView()
    {
        InitializeComponent();
    }
}
