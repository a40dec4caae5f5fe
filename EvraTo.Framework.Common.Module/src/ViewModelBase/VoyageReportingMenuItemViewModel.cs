/*
 * Works out from the wrapped menu item whether it can expand, and builds one child view model per
 * child item, each sharing this item's NavigationContext.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;

using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageReportingMenuItemViewModel : BaseEntityWrapper<VoyageReportingMenuItem>
    {
        private bool _isExpandable;
        private List<VoyageReportingMenuItemViewModel> _childMenuList;

        private void OnInitialised()
        {
            // Only the first child is checked for GroupLevel2, so a GroupLevel1 item with no
            // children, or whose first child lacks GroupLevel2, is not expandable.
            IsExpandable = Entity != null &&
                           Entity.GroupLevel1 &&
                           Entity.ChildMenuItems != null &&
                           Entity.ChildMenuItems.Any() &&
                           Entity.ChildMenuItems.First().GroupLevel2;

            // If the entity or its children are null, ChildMenuList keeps its previous value.
            if (Entity != null && Entity.ChildMenuItems != null)
            {
                // Children are wrapped even when IsExpandable is false.
                ChildMenuList =
                    Entity.ChildMenuItems.Select(obj => new VoyageReportingMenuItemViewModel(obj, NavigationContext))
                        .ToList();
            }
        }
    }
}
