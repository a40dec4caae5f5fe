/*
 * Code-behind whose constructor loads the view's XAML layout, and the markup declares the base
 * class.
 */
namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance
{
    public partial class AddFurtherControlMeasureView
    {
        public AddFurtherControlMeasureView()
        {
            this.InitializeComponent();
        }
    }
}
