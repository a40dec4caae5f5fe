/*
 * Loads head-office billing input summaries for one company a page at a time. The base scroll
 * collection calls GetItems with each paged request. GetItems puts the company id and paging on a
 * single reused request object, calls the finance service and wraps each returned row in a view
 * model with the navigation context. A selection change is passed on to the callback given at
 * construction. Cleanup drops both the request object and the callback.
 */
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// Paged, auto-paging list of head-office billing input summaries for one company.
    /// </summary>
    public class HOBBillingInputSummaryResponseCollectionViewModel : BaseScrollCollection<HOBBillingInputSummaryResponseViewModel>
    {
        #region Fields
        private string _coyId;
        private Action _onSelectedItemChanged;
        /// <summary>
        /// Created once in the constructor and filled again for every page.
        /// </summary>
        private HOBBillingInputSummaryReq hOBBillingInputSummaryReq;
        #endregion

        #region Constructor
        public HOBBillingInputSummaryResponseCollectionViewModel(string coyId, Action onSelectedItemChanged)
           : base(false)
        {
            if (this.hOBBillingInputSummaryReq == null)
            {
                this.hOBBillingInputSummaryReq = new HOBBillingInputSummaryReq();
            }

            this._coyId = coyId;
            this._onSelectedItemChanged = onSelectedItemChanged;
            this.AutoPage = true;
        }
        #endregion

        #region Method

        protected override async Task<ScrollResult<List<HOBBillingInputSummaryResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Without a request or a company id, the service is never called and an empty page is
            // returned.
            if (request != null && !string.IsNullOrWhiteSpace(_coyId))
            {
                EvraTo.DataServices.Shared.PagedResponse<List<HOBBillingInputSummaryResponse>> data = null;

                try
                {
                    // The request object is reused across pages, so the company id and paging are
                    // rewritten before every call.
                    this.hOBBillingInputSummaryReq.CoyId = this._coyId;
                    this.hOBBillingInputSummaryReq.PagedRequest = request;
                    // The token lets the base collection cancel a page request that is still
                    // running.
                    data = await this.VMService.DataService.SSFinanceAPI.GetHOBBillingInputSummary(this.hOBBillingInputSummaryReq, token);
                }
                catch (OperationCanceledException)
                { }

                // Only cancellation is caught, and it leaves data null, which falls through to the
                // empty result. Any other service exception leaves GetItems unhandled.
                if (data != null && data.Result != null)
                {
                    // An empty Result gives an empty page that still carries the response's
                    // totals.
                    var vms = data.Result.Select(x => new HOBBillingInputSummaryResponseViewModel(x, NavigationContext)).ToList();

                    // The page number, size and totals are taken from the response as given, not
                    // from the request.
                    return new ScrollResult<List<HOBBillingInputSummaryResponseViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            return ScrollResult<List<HOBBillingInputSummaryResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // After Cleanup the callback is null, so a selection change then does nothing.
            _onSelectedItemChanged?.Invoke();
        }

        /// <summary>
        /// Cleanup drops the reused request and the callback before base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (this.hOBBillingInputSummaryReq != null)
            {
                this.hOBBillingInputSummaryReq = null;
            }
            if (_onSelectedItemChanged != null)
            {
                _onSelectedItemChanged = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
