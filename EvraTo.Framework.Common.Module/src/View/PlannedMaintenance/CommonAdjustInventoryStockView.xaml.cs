/*
 * Code-behind whose constructor only builds the view's elements from its XAML markup.
 */
namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance
{
    public partial class CommonAdjustInventoryStockView
    {
        public CommonAdjustInventoryStockView()
        {
            this.InitializeComponent();
        }
    }
}
