using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll
{
    /// <summary>
    /// Represents a collection of view models required for bulk uploading crew adjustments/debt.
    /// </summary>
    public class ImportAdjustmentValidationErrorCollectionViewModel_NS : BaseScrollCollection<BulkAdjustmentExcelDetailsViewModel>
    {
        /// <summary>
        /// View model representing of request sent to server for removing validation errors.
        /// </summary>
        private ValidateCrewBulkAdjustmentRequest _adjustmentRequest;

        /// <summary>
        /// Backing variable for providing total number of records validated on server.
        /// </summary>
        private int _totalResultCount;

        /// <summary>
        /// Request sent to server for removing validation errors contained in this instance.
        /// </summary>
        public ValidateCrewBulkAdjustmentRequest AdjustmentRequest
        {
            get
            {
                return _adjustmentRequest;
            }
            set
            {
                Set(() => AdjustmentRequest, ref _adjustmentRequest, value);
            }
        }

        /// <summary>
        /// Total number of crew adjustments that
        /// have successfully and unsuccessfully passed server side validation.
        /// </summary>
        public int TotalResultCount
        {
            get
            {
                return _totalResultCount;
            }
            set
            {
                Set(() => TotalResultCount, ref _totalResultCount, value);
            }
        }

        /// <summary>
        /// Initialises instance of <see cref="ImportAdjustmentValidationErrorCollectionViewModel_NS"/>.
        /// </summary>
        /// <param name="navigationContext">Navigation context in which this instance resides.</param>
        public ImportAdjustmentValidationErrorCollectionViewModel_NS(INavigationContext navigationContext) : base(navigationContext, false)
        {
            AutoPage = true;
        }

        protected override async Task<ScrollResult<List<BulkAdjustmentExcelDetailsViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The server is asked for up to 1200 rows per page regardless of the page size the
            // caller set, so with AutoPage the grid fills in large chunks.
            request.PageSize = 1200;
            PagedResponse<List<BulkAdjustmentExcelDetails>> result = null;

            // Without a request nothing is sent to the server and the method falls through to an
            // empty result rather than failing.
            if (AdjustmentRequest != null)
            {
                // Each AddIsBusy must be matched by one RemoveIsBusy, which the finally block
                // guarantees.
                AddIsBusy();

                // A cancelled page load is swallowed so it yields an empty result; other
                // exceptions still propagate, and the busy counter is released either way.
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.ValidatePayrollBulkAdjustmentsPaged_MV(AdjustmentRequest, request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // An empty or missing page returns EmptyResult and leaves TotalResultCount at its
            // previous value.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var validationErrorsList = new List<BulkAdjustmentExcelDetailsViewModel>();
                validationErrorsList.AddRange(result.Result.Select(item => new BulkAdjustmentExcelDetailsViewModel(item, NavigationContext)));

                // TotalResultCount counts every checked row across all pages, not only this page,
                // so it may be larger than the rows loaded so far.
                TotalResultCount = result.TotalRecords;

                return new ScrollResult<List<BulkAdjustmentExcelDetailsViewModel>>(validationErrorsList, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<BulkAdjustmentExcelDetailsViewModel>>.EmptyResult();
        }

        public override void Cleanup()
        {
            // Clearing the request before base cleanup means any later page load finds no request
            // and returns an empty result.
            if (AdjustmentRequest != null)
            {
                AdjustmentRequest = null;
            }

            base.Cleanup();
        }
    }
}
