/*
 * Shows the suppliers attached through the vessel purchasing service in a scrolling list, and
 * reports the picked one to a parent through a callback. Each constructor stores the search
 * request and then calls Refresh. GetItems puts the base collection's page onto that request, sets
 * the page size to 5000 and calls GetAttachedSupplierDetails. Each returned company becomes a
 * scroll item that can be selected unless its id is in the selected list. Cleanup removes the
 * request and callback, so later loads yield empty results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.AttachSupplier
{
    public partial class SupplierCollectionViewModel : BaseScrollCollection<BaseScrollItem<CompanySearchResponseViewModel>>
    {
        /// <summary>
        /// Assigned by the parent and called from OnSelectedItemChanged with the selected entity.
        /// </summary>
        public Action<CompanySearchResponseViewModel> SetSelectedSupplierInParent;
        /// <summary>
        /// Ids of companies already chosen; null means no result is disabled.
        /// </summary>
        private List<string> _selectedList;
        /// <summary>
        /// Search request
        /// </summary>
        private AttachedSupplierSearchRequest _attachCompanySearchRequest;

        public SupplierCollectionViewModel(INavigationContext navigationContext, AttachedSupplierSearchRequest currentCompanySearchRequest) : base(navigationContext, false)
        {
            AutoPage = true;
            AttachCompanySearchRequest = currentCompanySearchRequest;
            // Refresh follows the assignment because GetItems gives an empty result while the
            // request is null.
            Refresh();
        }
        public SupplierCollectionViewModel(INavigationContext navigationContext, AttachedSupplierSearchRequest currentCompanySearchRequest, List<string> selectedList) : base(navigationContext, false)
        {
            AutoPage = true;
            _selectedList = selectedList;
            AttachCompanySearchRequest = currentCompanySearchRequest;
            // The selected list is stored before Refresh so that the first page honours it.
            Refresh();
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<CompanySearchResponseViewModel>>>> GetItems(
            PagedRequest pageRequest, CancellationToken token)
        {
            if (AttachCompanySearchRequest != null)
            {
                // The page from the base collection becomes the request's paging, so the stored
                // request reflects the latest call.
                AttachCompanySearchRequest.PagedRequest = pageRequest;
                // The page size is set to 5000 whatever size the base asked for.
                AttachCompanySearchRequest.PagedRequest.PageSize = 5000;
                var searchResponse =
                    await VMService.DataService.SSVesselPurchasingAPI.GetAttachedSupplierDetails(AttachCompanySearchRequest, token);

                // Check for no result
                if (searchResponse != null && searchResponse.Result != null && searchResponse.Result.Any())
                {
                    // Example: _selectedList ["C1"] with results C1 and C2 gives C1
                    // IsSelectionEnable false and C2 true; the match is exact string equality.
                    var companyList = searchResponse.Result.Select(x => new BaseScrollItem<CompanySearchResponseViewModel>(
                        new CompanySearchResponseViewModel(x, NavigationContext)
                        {
                            IsSelectionEnable = _selectedList == null || !_selectedList.Any(y => y == x.CompanyId)
                        })).ToList();

                    // Totals and the page number are taken from the response, not from
                    // pageRequest.
                    return new ScrollResult<List<BaseScrollItem<CompanySearchResponseViewModel>>>(companyList
                        , searchResponse.TotalPages, searchResponse.TotalRecords, searchResponse.PageSize, searchResponse.PageNumber);
                }
            }
            // Reached for a null request, a null response or an empty result.
            return ScrollResult<List<BaseScrollItem<CompanySearchResponseViewModel>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (SetSelectedSupplierInParent != null)
            {
                // Null reaches the parent when nothing is selected.
                SetSelectedSupplierInParent(SelectedItem?.Entity);
            }
            base.OnSelectedItemChanged();
        }

        public override void Cleanup()
        {
            if (_attachCompanySearchRequest != null)
            {
                // The field is cleared directly, so bindings are not notified of this change.
                _attachCompanySearchRequest = null;
            }
            SetSelectedSupplierInParent = null;
            base.Cleanup();
        }

        public AttachedSupplierSearchRequest AttachCompanySearchRequest
        {
            get { return _attachCompanySearchRequest; }
            set
            {
                _attachCompanySearchRequest = value;
                RaisePropertyChanged(() => AttachCompanySearchRequest);
            }
        }
    }
}
