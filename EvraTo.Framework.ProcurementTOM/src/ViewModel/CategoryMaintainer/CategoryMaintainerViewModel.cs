/*
 * Sets up the Category Maintainer list-detail screen, titled and described as "Category
 * Maintainer", with the PurchasingGeometry resource icon.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.CategoryMaintainer
{
    public class CategoryMaintainerViewModel : ListDetailViewModel<PtomcategoryDetailMainViewModel>
    {
        public CategoryMaintainerViewModel()
          : base("Category Maintainer", "Category Maintainer", new ResourceIcon("PurchasingGeometry"))
        {
        }

        /// <summary>
        /// The side list and the detail view are both built on this screen's NavigationContext, so
        /// they share its navigation state.
        /// </summary>
        protected override INavigationChildCollection CreateSideList() => new CategoryStartItemsViewModel(this.NavigationContext);

        protected override INavigationChild CreateDetail() => new CategoryStartItemViewModel(this.NavigationContext);
    }
}
