/*
 * Loads the transaction lines of one voucher page by page for a scrolling list. The constructor
 * keeps the voucher request and a callback, and turns on AutoPage. GetItems sends the stored
 * request, with the page's paging details, to the accounts service. It then passes the first
 * returned line to the callback and wraps every line for display, copying the service's paging
 * figures into the result. Cleanup drops both references before base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class GeneralLedgerVoucherDetailCollectionViewModel : BaseScrollCollection<GeneralLedgerTransactionLineWrapper>
    {
        #region Members
        VoucherRequest _voucherRequest;
        Action<GeneralLedgerTransactionLine> _onFirstPageLoaded;
        #endregion

        public GeneralLedgerVoucherDetailCollectionViewModel(INavigationContext context, VoucherRequest voucherRequest, Action<GeneralLedgerTransactionLine> onFirstPageLoaded) :base(context, false)
        {
            AutoPage = true;
            _voucherRequest = voucherRequest;
            _onFirstPageLoaded = onFirstPageLoaded;
        }

        protected override async Task<ScrollResult<List<GeneralLedgerTransactionLineWrapper>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // With no voucher request, or no response or result list from the service, an empty
            // result is returned.
            if (_voucherRequest != null)
            {
                var data = await VMService.DataService.AccountsServiceCoreAPI.GetGlTranByCoyIdVoucherNoPaged(new CorePagedRequest<VoucherRequest>(request, _voucherRequest), token);

                if (data != null && data.Result != null)
                {
                    var firstTransaction = data.Result.FirstOrDefault();
                    // Runs on each page fetched with a result list, and passes null when that
                    // page's list is empty.
                    _onFirstPageLoaded?.Invoke(data.Result.FirstOrDefault());
                    var vms = data.Result.Select(item => new GeneralLedgerTransactionLineWrapper(NavigationContext, item));

                    return new ScrollResult<List<GeneralLedgerTransactionLineWrapper>>(vms.ToList(), data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }

            }

            return ScrollResult<List<GeneralLedgerTransactionLineWrapper>>.EmptyResult();
        }

        public override void Cleanup()
        {
            if (_voucherRequest != null)
            {
                _voucherRequest = null;
            }
            if (_onFirstPageLoaded != null)
            {
                _onFirstPageLoaded = null;
            }
            base.Cleanup();
        }
    }
}
