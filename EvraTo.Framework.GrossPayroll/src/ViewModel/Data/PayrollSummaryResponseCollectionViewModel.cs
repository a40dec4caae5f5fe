/*
 * Pages payroll summary rows for a fleet, status and period fixed at construction. GetItems builds
 * a PayrollSummaryRequest, wraps it with the paging request and calls the gross payroll core API.
 * It uses the onboard-pending endpoint when the status equals the OnBoardPending key and the
 * summary endpoint otherwise. Each returned row is wrapped in a PayrollSummaryResponseViewModel
 * and handed back with the response's paging totals. A missing status or period, a cancelled call
 * or an empty page all produce EmptyResult.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.Common;
using System;
using System.Threading;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class PayrollSummaryResponseCollectionViewModel : BaseScrollCollection<PayrollSummaryResponseViewModel>
    {
        #region constructor

        private string _fleetId;
        private string _payrollStatus;
        private DateTime _periodDate;

        public PayrollSummaryResponseCollectionViewModel(INavigationContext context, string fleetId, string payrollStatus, DateTime periodDate)
            : base(context, false)
        {
            _fleetId = fleetId;
            _payrollStatus = payrollStatus;
            _periodDate = periodDate;
            AutoPage = true;
        }
        #endregion

        #region public override

        protected override async Task<ScrollResult<List<PayrollSummaryResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // A blank status or an unset period, equal to default(DateTime), skips the call
            // entirely. The fleet id is not checked and is passed through as given.
            if (!string.IsNullOrWhiteSpace(_payrollStatus) && _periodDate != default(DateTime))
            {
                PayrollSummaryRequest payrollRequest = new PayrollSummaryRequest();
                payrollRequest.FleetId = _fleetId;
                payrollRequest.FromDate = _periodDate;
                payrollRequest.StatusId = _payrollStatus;

                PagedResponse<List<PayrollSummaryResponse>> result = null;
                // Paired with RemoveIsBusy in finally, so the busy state is released on success,
                // cancellation or any other exception.
                this.AddIsBusy();
                try
                {
                    // The status is compared with the key string of the OnBoardPending enum value
                    // to choose the endpoint.
                    if (_payrollStatus == EnumsHelper.GetKeyValue(PayrollStatus.OnBoardPending))
                    {
                        result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollOnboardPendingTransactionPaged(new CorePagedRequest<PayrollSummaryRequest>(request, payrollRequest), token);
                    }
                    else
                    {
                        result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollSummaryPagedList(new CorePagedRequest<PayrollSummaryRequest>(request, payrollRequest), token);
                    }

                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Cancellation is swallowed above, leaving result null, so a cancelled page
                    // falls through to EmptyResult. Other exceptions propagate after this line
                    // runs.
                    this.RemoveIsBusy();
                }

                // A null response, a null list or a list with no entries is treated the same as no
                // data.
                if ((result != null && result.Result != null && result.Result.Any()))
                {
                    // Total pages, total records, page size and page number are passed through
                    // from the response unchanged.
                    var res = new ScrollResult<List<PayrollSummaryResponseViewModel>>(
                    result.Result.Select(x => new PayrollSummaryResponseViewModel(x, NavigationContext))
                    .ToList(),
                    result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                    return res;
                }
            }

            return ScrollResult<List<PayrollSummaryResponseViewModel>>.EmptyResult();
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
        #endregion

    }
}
