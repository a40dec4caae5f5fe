/*
 * Loads preview payslip details page by page for a scrolling list. The constructor fixes the
 * payroll periods and flags, and each GetItems call packs them with the page request, calls the
 * gross payroll service and wraps every returned entity in a numbered row view model. Cleanup
 * empties and drops the period list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class PreviewPayslipDetailsCollectionViewModel : BaseScrollCollection<PreviewPayslipDetailsResponseViewModel>
    {
        /// <summary>
        /// Running counter for row serial numbers; it is never reset, so numbering continues across
        /// pages in fetch order.
        /// </summary>
        int _records;
        bool _isForOffsigners;
        bool _fetchAdditionalDetails;
        PayslipGenerationStage _payslipGenerationFlag;
        List<PayrollPeriodRequest> _previewPayslipRequest;

        public PreviewPayslipDetailsCollectionViewModel(INavigationContext context,
            List<PayrollPeriodRequest> previewPayslipRequest, bool isForOffsigners, bool fetchAdditionalDetails, PayslipGenerationStage payslipGenerationFlag)
            : base(context, false)
        {
            AutoPage = true;
            _previewPayslipRequest = previewPayslipRequest;
            _isForOffsigners = isForOffsigners;
            _fetchAdditionalDetails = fetchAdditionalDetails;
            _payslipGenerationFlag = payslipGenerationFlag;
            _records = 0;
        }

        protected override async Task<ScrollResult<List<PreviewPayslipDetailsResponseViewModel>>> GetItems(PagedRequest pageRequest, CancellationToken token)
        {
            // If either the page request or the period list is null, no call is made and an empty
            // result is returned.
            if (pageRequest != null && _previewPayslipRequest != null)
            {
                PagedResponse<List<PreviewPayslipDetailsResponse>> result = null;
                try
                {
                    // Paired with RemoveIsBusy in the finally block, so the busy state is released
                    // even when the call is cancelled or throws.
                    AddIsBusy();

                    PreviewPayslipDetailsRequest PreviewPayslipDetailRequest = new PreviewPayslipDetailsRequest
                    {
                        FetchAdditionalDetails = _fetchAdditionalDetails,
                        IsForOffsigners = _isForOffsigners,
                        PayslipGenerationFlag = _payslipGenerationFlag,
                        PreviewPayslipRequest = _previewPayslipRequest
                    };

                    CorePagedRequest<PreviewPayslipDetailsRequest> PagedRequest = new CorePagedRequest<PreviewPayslipDetailsRequest>(pageRequest, PreviewPayslipDetailRequest);
                    // ConfigureAwait(true) resumes on the captured context, so the busy-state
                    // removal and the wrapping below run there.
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPreviewPayslipDetailsPaged(PagedRequest, token).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {
                    //Hide exceptions if the task is cancelled.
                    //Since the operation is cancelled this exception arises
                }
                finally
                {
                    // Only cancellation is swallowed; it leaves result null so the method falls
                    // through to the empty result, while other exceptions propagate after this
                    // line.
                    RemoveIsBusy();
                }

                // A null or empty page yields an empty result, and the returned paging figures are
                // then not passed on.
                if (result != null && result.Result != null && result.Result.Any())
                {
                    return new ScrollResult<List<PreviewPayslipDetailsResponseViewModel>>(result.Result.Select(entity => GetWrapper(entity)).ToList(), result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            return ScrollResult<List<PreviewPayslipDetailsResponseViewModel>>.EmptyResult();
        }

        PreviewPayslipDetailsResponseViewModel GetWrapper(PreviewPayslipDetailsResponse entity)
        {
            // A null entity becomes a null row and does not advance the counter; for example, with
            // twenty rows per page the first page is numbered 1 to 20 and the next 21 to 40.
            var item = entity == null ? null : new PreviewPayslipDetailsResponseViewModel(entity, NavigationContext, false) { SerialNumber = ++_records };
            return item;
        }
        public override void Cleanup()
        {
            if (_previewPayslipRequest != null)
            {
                // Clear empties the list object the caller passed in, not just this field's
                // reference.
                _previewPayslipRequest.Clear();
                _previewPayslipRequest = null;
            }
            base.Cleanup();
        }
    }
}
