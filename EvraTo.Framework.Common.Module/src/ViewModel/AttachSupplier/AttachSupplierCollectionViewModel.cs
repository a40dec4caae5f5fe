/*
 * Pages company search results into a scrolling list for choosing a supplier, and reports the
 * chosen one to a parent through a callback. Both constructors store the search request and then
 * call Refresh. The base collection calls GetItems with a page request, and GetItems sends the
 * stored request with that page to the company search service. Each result is wrapped as a scroll
 * item, and companies already in the selected list are shown but cannot be selected. Cleanup drops
 * the request and callback, after which GetItems returns only empty results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.AttachSupplier
{
    public partial class AttachSupplierCollectionViewModel : BaseScrollCollection<BaseScrollItem<CompanySearchResponseViewModel>>
    {
        /// <summary>
        /// Set by the parent to receive the entity of the selected item, and invoked from
        /// OnSelectedItemChanged.
        /// </summary>
        public Action<CompanySearchResponseViewModel> SetSelectedSupplierInParent;
        /// <summary>
        /// Company ids that are already chosen; when this is null every result stays selectable.
        /// </summary>
        private List<string> _selectedList;
        /// <summary>
        /// Search request
        /// </summary>
        private CompanySearchRequest _currentCompanySearchRequest;

        public AttachSupplierCollectionViewModel(INavigationContext navigationContext, CompanySearchRequest currentCompanySearchRequest) : base(navigationContext, false)
        {
            AutoPage = true;
            CurrentCompanySearchRequest = currentCompanySearchRequest;
            // Refresh comes after the request is stored because GetItems returns an empty result
            // while the request is null.
            Refresh();

        }
        public AttachSupplierCollectionViewModel(INavigationContext navigationContext, CompanySearchRequest currentCompanySearchRequest, List<string> selectedList) : base(navigationContext, false)
        {
            AutoPage = true;
            // The list is stored before Refresh so that the first page already disables companies
            // it contains.
            _selectedList = selectedList;
            CurrentCompanySearchRequest = currentCompanySearchRequest;
            Refresh();
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<CompanySearchResponseViewModel>>>> GetItems(
            PagedRequest pageRequest, CancellationToken token)
        {
            // A null request, including after Cleanup, skips the service call and falls through to
            // EmptyResult.
            if (CurrentCompanySearchRequest != null)
            {
                var searchResponse =
               await VMService.DataService.ShipsureMaintainerService.SearchCompaniesPaged
               (new EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request.SearchCompaniesPagedRequest { SearchRequest = CurrentCompanySearchRequest, PageRequest = pageRequest }, token);

                // Check for no result
                if (searchResponse != null && searchResponse.Result != null && searchResponse.Result.Any())
                {
                    // Example: with _selectedList holding "C1" and results C1 and C2, C1 gets
                    // IsSelectionEnable false and C2 gets true; the match uses exact,
                    // case-sensitive string equality.
                    var companyList = searchResponse.Result.Select(x => new BaseScrollItem<CompanySearchResponseViewModel>(
                        new CompanySearchResponseViewModel(x, NavigationContext)
                        {
                            IsSelectionEnable = _selectedList == null || !_selectedList.Any(y => y == x.CompanyId)
                        })).ToList();
                    // Paging totals and the page number come straight from the service response
                    // rather than from pageRequest.
                    return new ScrollResult<List<BaseScrollItem<CompanySearchResponseViewModel>>>(companyList
                        , searchResponse.TotalPages, searchResponse.TotalRecords, searchResponse.PageSize, searchResponse.PageNumber);
                }
            }
            // Reached for a null request, a null response, a null Result or an empty page.
            return ScrollResult<List<BaseScrollItem<CompanySearchResponseViewModel>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // The parent is told before the base handling runs, and it receives null when the
            // selection is cleared.
            if (SetSelectedSupplierInParent != null)
            {
                SetSelectedSupplierInParent(SelectedItem?.Entity);
            }
            base.OnSelectedItemChanged();
        }

        public override void Cleanup()
        {
            // Cleared through the property, so bindings get a change notification.
            CurrentCompanySearchRequest = null;
            SetSelectedSupplierInParent = null;
            base.Cleanup();
        }

        public CompanySearchRequest CurrentCompanySearchRequest
        {
            get { return _currentCompanySearchRequest; }
            set
            {
                _currentCompanySearchRequest = value;
                RaisePropertyChanged(() => CurrentCompanySearchRequest);
            }
        }
    }
}
