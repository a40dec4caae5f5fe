/*
 * Constructing this view only builds its XAML-defined layout; it adds no behaviour.
 */
namespace EvraTo.Framework.Security.View.AddEditUser;

public partial class AddEditUserMapFleetMappedVesselView
{
    public AddEditUserMapFleetMappedVesselView()
    {
        InitializeComponent();
    }
}
