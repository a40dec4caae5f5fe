/*
 * Searches the global site list by text and an optional site type, and presents each site as a
 * SiteInfoViewModel row. SetFilters stores the criteria and creates the site-type list, so it must
 * be called before the collection loads. GetItems then rebuilds that list from the selected type
 * and sends text, types and paging to the shared API. Selection changes go to
 * OnSelectedItemChange, and Cleanup drops the list, the type and the callback.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Common;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common.Model.Security;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseScrollCollection{EvraTo.Framework.Common.ViewModel.BaseScrollItem{EvraTo.Framework.Common.Module.ViewModelBase.SiteInfoViewModel}}" />
    public class SiteLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<SiteInfoViewModel>>
    {
        #region Private members

        private string _searchText;
        /// <summary>
        /// Created in SetFilters and set to null by Cleanup; GetItems reads it without a null check
        /// whenever a criterion is set.
        /// </summary>
        private List<GlobalSiteType> _siteTypeList;
        private GlobalSiteType? _selectedSiteType;

        #endregion

        #region Actions

        public Action OnSelectedItemChange;

        #endregion

        #region Protected Methods

        protected override async Task<ScrollResult<List<BaseScrollItem<SiteInfoViewModel>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // With neither search text nor a site type the server is not called and the empty
            // result is returned.
            if (!string.IsNullOrEmpty(_searchText) ||
               _selectedSiteType.HasValue)
            {
                // Cleared each time so the request holds at most the one selected type; with no
                // type an empty list is sent.
                _siteTypeList.Clear();

                if (_selectedSiteType.HasValue)
                {
                    _siteTypeList.Add(_selectedSiteType.Value);
                }


                PagedResponse<List<SiteInfo>> response = null;

                try
                {
                    // A cancelled call leaves response null, which leads to the empty result; so
                    // does a response with no sites.
                    response = await VMService.DataService.SSSharedAPI.GetGlobalSiteList(new GetGlobalSiteListRequest()
                    {
                        SearchText = _searchText,
                        SiteType = _siteTypeList,
                        PagedRequest = request
                    }, token);
                }
                catch (OperationCanceledException)
                {

                }

                if (response != null && response.Result != null && response.Result.Any())
                {

                    // Each row gets the collection's navigation context, both on the site view
                    // model and on its scroll item.
                    var baseScrollItemList = response.Result.Select(x => new BaseScrollItem<SiteInfoViewModel>(new SiteInfoViewModel(x, NavigationContext), NavigationContext)).ToList();

                    return new ScrollResult<List<BaseScrollItem<SiteInfoViewModel>>>(baseScrollItemList,
                        response.TotalPages,
                        response.TotalRecords,
                        response.PageSize,
                        response.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<SiteInfoViewModel>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Sets the search text and the optional site type that the next refresh searches by.
        /// </summary>
        public void SetFilters(string searchText, GlobalSiteType? siteType)
        {
            _searchText = searchText;
            _selectedSiteType = siteType;
            // The list is created once and kept across calls; after Cleanup it is recreated here.
            if (_siteTypeList == null)
            {
                _siteTypeList = new List<GlobalSiteType>();
            }
        }

        public override void Cleanup()
        {
            if (_siteTypeList != null)
            {
                _siteTypeList.Clear();
                _siteTypeList = null;
            }
            _selectedSiteType = null;
            OnSelectedItemChange = null;
            base.Cleanup();
        }

        #endregion
    }
}
