/*
 * Code-behind with no behaviour of its own: construction only runs InitializeComponent to
 * instantiate the XAML markup.
 */
namespace EvraTo.Framework.InventoryLandingForm.View.Start.ReceiveForm
{
    public partial class ScrapPendingQuantityView
    {
        public ScrapPendingQuantityView()
        {
            InitializeComponent();
        }
    }
}
