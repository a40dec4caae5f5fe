/*
 * Code-behind whose constructor only builds the view's markup-defined content.
 */
namespace EvraTo.Framework.Common.Module.View.Filters
{
    public partial class SideListFilterView
    {
        public SideListFilterView()
        {
            InitializeComponent();
        }

    }
}
