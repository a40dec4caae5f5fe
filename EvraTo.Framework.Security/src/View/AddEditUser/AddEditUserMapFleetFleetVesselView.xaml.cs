/*
 * Code-behind whose constructor just loads the XAML markup; the view holds no logic.
 */
namespace EvraTo.Framework.Security.View.AddEditUser;

public partial class AddEditUserMapFleetFleetVesselView
{
    public AddEditUserMapFleetFleetVesselView()
    {
        InitializeComponent();
    }
}
