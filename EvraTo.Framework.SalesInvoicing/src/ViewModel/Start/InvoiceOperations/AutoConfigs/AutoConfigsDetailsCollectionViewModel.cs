/*
 * Paged, scrolling list of master templates fetched from the finance API, with rows wrapped in
 * view models. One request object lives for the collection's lifetime. SetParameter writes the
 * company and active filter into it, and GetItems replaces its paging details on each fetch.
 * Selection changes notify the owner through a constructor callback before the base handling runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.AutoConfigs
{
    public class AutoConfigsDetailsCollectionViewModel : BaseScrollCollection<MasterTemplateListResponseViewModel>
    {
        MasterTemplateListRequest _masterTemplateListRequest;
        private Action _onSelected;

        public AutoConfigsDetailsCollectionViewModel(Common.Services.INavigationContext context, Action selectionChangeAction) : base(context)
        {
            // The field is still null during construction, so this always builds a new request
            // with an empty search section, which SetParameter fills in later.
            _masterTemplateListRequest ??= new MasterTemplateListRequest
            {
                searchRequest = new MasterTemplateListSearchRequest()
            };

            _onSelected = selectionChangeAction;
            // Turns on automatic paging in the base scroll collection.
            AutoPage = true;
        }

        protected override async Task<ScrollResult<List<MasterTemplateListResponseViewModel>>> GetItems(DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            if (_masterTemplateListRequest != null)
            {
                // The same request is reused, so the filters set earlier carry over to every page.
                _masterTemplateListRequest.PagedRequest = request;
            }
            DataServices.Shared.PagedResponse<List<MasterTemplateListResponse>> result = null;

            try
            {
                result = await VMService.DataService.SSFinanceAPI.GetMasterTemplateList(_masterTemplateListRequest, token);
            }
            catch (OperationCanceledException) { }
            // A cancelled call, a null result or an empty page all produce EmptyResult.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var data = result.Result.Select(x => new MasterTemplateListResponseViewModel(x, NavigationContext)).ToList();
                // Paging totals are copied from the response so the base collection can keep
                // scrolling.
                return new ScrollResult<List<MasterTemplateListResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<MasterTemplateListResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Only true is passed on as the active filter; false and null both become null.
        /// </summary>
        internal void SetParameter(string coyId, bool? isActive)
        {
            if (isActive != true)
            {
                isActive = null;
            }
            _masterTemplateListRequest.searchRequest.CoyId = coyId;
            _masterTemplateListRequest.searchRequest.HMI_IsActive = isActive;
        }

        protected override void OnSelectedItemsChanged(IEnumerable<MasterTemplateListResponseViewModel> items)
        {
            // The owner is notified before the base processes the new selection.
            _onSelected?.Invoke();
            base.OnSelectedItemsChanged(items);
        }

        public override void Cleanup()
        {
            _masterTemplateListRequest = null;

            base.Cleanup();
        }
    }           
}
