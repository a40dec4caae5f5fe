/*
 * Code-behind adding no logic; the constructor builds the XAML-defined controls via
 * InitializeComponent.
 */
namespace EvraTo.Framework.InventoryLandingForm.View.Start.ManageAction
{
    public partial class ManageComponentActionDialogView
    {
        public ManageComponentActionDialogView()
        {
            InitializeComponent();
        }
    }
}
