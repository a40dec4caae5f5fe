/*
 * Backs a site lookup control: typed text is searched against the global site list page by page,
 * and the lookup button opens the full site lookup view pre-filled with the last text searched.
 * GetItems keeps the text in _searchText so Lookup can pass it on, and a site picked in the full
 * view comes back through SelectedItemChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class SiteDetailLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<SiteInfoViewModel>>
    {
        public SiteDetailLookupControlViewModel(INavigationContext navigationContext, Action<BaseScrollItem<SiteInfoViewModel>> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        /// <summary>
        /// Last text passed to GetItems, kept even if that search was cancelled; null until the
        /// first search runs.
        /// </summary>
        private string _searchText;

        /// <summary>
        /// Ignores null and any object that is not a site scroll item, so the current selection is
        /// kept.
        /// </summary>
        private void SelectedItemChanged(object selectedSite)
        {
            var selected = selectedSite as BaseScrollItem<SiteInfoViewModel>;
            if (selected != null)
                SelectedItem = selected;
        }

        /// <summary>
        /// The control's paging request goes to the service unchanged and the service's paging
        /// values are copied back, so paging follows the service's totals; no site type is sent.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<SiteInfoViewModel>>>> GetItems(PagedRequest request, string searchText, System.Threading.CancellationToken token)
        {
            _searchText = searchText;

            PagedResponse<List<SiteInfo>> response = null;
            try
            {
                response = await VMService.DataService.SSSharedAPI.GetGlobalSiteList(new GetGlobalSiteListRequest() { SearchText = searchText, SiteType = null, PagedRequest = request }, token);
            }
            catch (OperationCanceledException)
            {
                // For search cancellation token will be cancelled on each key press - most (if not all typing) will cancel current task and retry
                // - just catch any task cancelled error and ingore it
            }

            // A cancelled call leaves response null, and a null response or null result list
            // becomes an empty result.
            if (response != null && response.Result != null)
            {
                var baseScrollItemList = response.Result.Select(x =>
                        new BaseScrollItem<SiteInfoViewModel>(new SiteInfoViewModel(x, NavigationContext), NavigationContext)).ToList();

                return new ScrollResult<List<BaseScrollItem<SiteInfoViewModel>>>(baseScrollItemList, response.TotalPages,
                                                response.TotalRecords, response.PageSize, response.PageNumber);
            }
            else
            {
                return ScrollResult<List<BaseScrollItem<SiteInfoViewModel>>>.EmptyResult();
            }
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // The full view gets SelectedItemChanged as its callback, so its choice sets this
                // control's SelectedItem.
                VMService.ModuleNavigationService.Common.NavigateSiteLookupView(NavigationContext, _searchText, SelectedItemChanged);
            }
        }
    }
}
