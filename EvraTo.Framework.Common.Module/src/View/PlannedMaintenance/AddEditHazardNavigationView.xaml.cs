/*
 * Code-behind whose constructor builds the view from its XAML markup and adds no other logic.
 */
namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance
{
    public partial class AddEditHazardNavigationView 
    {
        public AddEditHazardNavigationView()
        {
            this.InitializeComponent();
        }
    }
}
