/*
 * Loads bulk adjustment validation results from the payroll service one page at a time and wraps
 * each returned detail in a row view model for a scrolling list. The base collection calls
 * GetItems with a paged request, and AutoPage is switched on in the constructor. AdjustmentRequest
 * must be set before a load, because while it is null every load returns an empty result.
 * TotalResultCount holds the server's record total from the latest page that had rows. Cleanup
 * drops the request before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class ImportAdjustmentValidationErrorCollectionViewModel : BaseScrollCollection<BulkAdjustmentExcelDetailsViewModel>
    {
        #region Properties
        /// <summary>
        /// Request sent to the validation service; while it is null, GetItems makes no call.
        /// </summary>
        private ValidateCrewBulkAdjustmentRequest _adjustmentRequest;
        public ValidateCrewBulkAdjustmentRequest AdjustmentRequest
        {
            get { return _adjustmentRequest; }
            set { Set(() => AdjustmentRequest, ref _adjustmentRequest, value); }
        }

        /// <summary>
        /// Updated only when a page comes back with rows, so an empty or cancelled load leaves the
        /// previous total in place.
        /// </summary>
        private int _totalResultCount;
        public int TotalResultCount
        {
            get { return _totalResultCount; }
            set { Set(() => TotalResultCount, ref _totalResultCount, value); }
        }

        #endregion

        #region ImportAdjustmentValidationErrorCollectionViewModel
        public ImportAdjustmentValidationErrorCollectionViewModel(INavigationContext navigationContext)
               : base(navigationContext)
        {
            // Turns on the base collection's AutoPage mode; GetItems serves whichever page number
            // the request carries.
            AutoPage = true;
        }
        #endregion

        #region Methods

        #region Overrides
        protected async override Task<ScrollResult<List<BulkAdjustmentExcelDetailsViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Overrides whatever page size the caller set, so each service call asks for up to
            // 1200 rows.
            request.PageSize = 1200;
            PagedResponse<List<BulkAdjustmentExcelDetails>> result = null;
            if(AdjustmentRequest != null)
            {
                // The busy marker added here is removed in finally, so it is cleared after
                // success, cancellation or a propagating exception.
                AddIsBusy();

                try
                {
                    // A cancelled call is swallowed and leaves result null, which falls through to
                    // the empty result below.
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.ValidatePayrollBulkAdjustmentsPaged_MV(AdjustmentRequest, request, token);
                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // A null response, a null Result list or an empty list all yield EmptyResult;
            // otherwise the server's paging figures are passed through unchanged.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var validationErrorsList = new List<BulkAdjustmentExcelDetailsViewModel>();
                validationErrorsList.AddRange(result.Result.Select(item => new BulkAdjustmentExcelDetailsViewModel(item, NavigationContext)));
                TotalResultCount = result.TotalRecords;
                return new ScrollResult<List<BulkAdjustmentExcelDetailsViewModel>>(
                    validationErrorsList,
                    result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<BulkAdjustmentExcelDetailsViewModel>>.EmptyResult();
        }
        #endregion

        public override void Cleanup()
        {
            if (AdjustmentRequest != null)
                AdjustmentRequest = null;
            base.Cleanup();
        }
        #endregion

    }
}
