namespace EvraTo.Framework.Security.View.AddEditUser;
/// <summary>
/// Interaction logic for AddEditUserMapFleetTabView.xaml
/// </summary>
public partial class AddEditUserMapFleetTabView
{
    public AddEditUserMapFleetTabView()
    {
        // TabControlMapFleets is null until this call; add its tabs only after it.
        InitializeComponent();
    }
}
