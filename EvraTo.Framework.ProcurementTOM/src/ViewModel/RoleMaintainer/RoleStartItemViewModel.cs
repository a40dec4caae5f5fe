/*
 * Builds a detail view whose child items are a tab collection holding the mapped-user tab first
 * and the mapped-category tab second. Both tabs are created with the detail view's own navigation
 * context, and InitialiseItems returns the collection.
 */
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer.Tabs;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer
{
    public class RoleStartItemViewModel : DetailViewModel
    {
        public RoleStartItemViewModel(INavigationContext context) : base(context) { }

        protected override INavigationChildCollection InitialiseItems()
        {
            // The array order sets the tab order, so the user tab comes before the category tab.
            return new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]{
                                                                                        new RoleMappedUserViewModel(NavigationContext),
                                                                                        new RoleMappedCategoryViewModel(NavigationContext),
                                                                                       });
        }
    }
}
