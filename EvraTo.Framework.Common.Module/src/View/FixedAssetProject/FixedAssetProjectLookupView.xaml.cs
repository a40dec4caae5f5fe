/*
 * Code-behind that only calls InitializeComponent to build the view's markup-defined content.
 */
namespace EvraTo.Framework.Common.Module.View.FixedAssetProject
{
    public partial class FixedAssetProjectLookupView
    {
        public FixedAssetProjectLookupView()
        {
            this.InitializeComponent();
        }
    }
}
