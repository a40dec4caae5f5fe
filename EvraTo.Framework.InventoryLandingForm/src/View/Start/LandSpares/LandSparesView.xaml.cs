/*
 * Code-behind whose constructor only loads the view's XAML-declared layout through
 * InitializeComponent.
 */
namespace EvraTo.Framework.InventoryLandingForm.View.Start.LandSpares
{
    public partial class LandSparesView
    {
        public LandSparesView()
        {
            InitializeComponent();
        }
    }
}
