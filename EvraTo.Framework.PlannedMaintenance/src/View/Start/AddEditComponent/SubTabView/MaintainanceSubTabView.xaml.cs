/*
 * Code-behind that does nothing beyond building its XAML markup on construction.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView;

public partial class MaintainanceSubTabView
{
    public MaintainanceSubTabView()
    {
        InitializeComponent();
    }
}
