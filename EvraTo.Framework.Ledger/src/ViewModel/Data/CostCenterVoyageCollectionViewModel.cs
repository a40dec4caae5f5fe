/*
 * Loads voyage cost-center balances page by page for a scrolling list and wraps each
 * VoyageCostCenter in a VoyageCostCenterViewModel. The constructor turns on AutoPage and stores
 * the balance request, but it does not start a load itself. Each GetItems call pairs the base
 * paging request with the stored VoyageBalanceRequest in a CorePagedRequest. Selecting a non-null
 * item invokes the caller's callback, and Cleanup turns paging off and drops both the callback and
 * the request.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class CostCenterVoyageCollectionViewModel : BaseScrollCollection<VoyageCostCenterViewModel>
    {
        public Action _raiseSelectedItemsChanged;
        private VoyageBalanceRequest _dataRequst;
        public CostCenterVoyageCollectionViewModel(INavigationContext context, VoyageBalanceRequest requst, Action raiseSelectedItemsChanged) : base(context, false)
        {
            AutoPage = true;
            _dataRequst = requst;
            _raiseSelectedItemsChanged = raiseSelectedItemsChanged;
        }

        protected override async Task<ScrollResult<System.Collections.Generic.List<VoyageCostCenterViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The result stays null when no request is stored or the call is cancelled, and both
            // cases fall through to the empty result.
            PagedResponse<System.Collections.Generic.List<VoyageCostCenter>> result = null;
            if (_dataRequst != null)
            {
                try
                {
                    // A new wrapper is built for every page, while the stored VoyageBalanceRequest
                    // is reused unchanged.
                    var _request = new CorePagedRequest<VoyageBalanceRequest>(request, _dataRequst);
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetGLVoyBalance(_request, token);
                }
                catch (OperationCanceledException)
                {
                    // So basically ignore it - return the empty below
                }
            }
            if (result != null && result.Result != null && result.Result.Any())
            {
                var data = result.Result.Select(x => new VoyageCostCenterViewModel(x, NavigationContext, false)).ToList();                
                return new ScrollResult<System.Collections.Generic.List<VoyageCostCenterViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<System.Collections.Generic.List<VoyageCostCenterViewModel>>.EmptyResult();
        }
        protected override void OnSelectedItemChanged()
        {
            // Clearing the selection to null does not invoke the callback.
            if (SelectedItem != null)
            {
                if (_raiseSelectedItemsChanged != null)
                {
                    _raiseSelectedItemsChanged();
                }
            }
        }
        public override void Cleanup()
        {
            // Paging is switched off first, and the callback and request are cleared before the
            // base cleanup runs.
            AutoPage = false;
            _raiseSelectedItemsChanged = null;
            if(_dataRequst != null)
            {
                _dataRequst = null;
            }
            base.Cleanup();
        }
    }
}
