/*
 * Pages allotment detail rows for a dashboard and wraps each returned record in a
 * CrewPostAllotmentDetailsViewModel. Before loading, a caller supplies the request through
 * SetRequestParameter, which also takes an allotment stage and sets two visibility flags, or
 * through SetRequestParameterForFundRequest, which takes a fund request status. GetItems chooses
 * the ship-management-office call or the pay-center call from IsForShipManOffice. Both calls get
 * the fleet id and from date, plus the stage or the status respectively. A missing request, an
 * unset from date, a cancellation or an empty page all yield an empty scroll result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class DashboardAllotmentDetailsCollectionViewModel : BaseScrollCollection<CrewPostAllotmentDetailsViewModel>
    {
        #region Variables
        private PayrollSummaryRequest _payrollRequest;
        /// <summary>
        /// Keeps the enum's default value until SetRequestParameter is called. Only the
        /// ship-management-office call reads it.
        /// </summary>
        private DashboardAllotmentStatusTracker _allotmentStage;

        private bool _isForShipManOffice;
        public bool IsForShipManOffice
        {
            get => _isForShipManOffice;
            set => Set(() => IsForShipManOffice, ref _isForShipManOffice, value);
        }

        #endregion
        /// <summary>
        /// Null until SetRequestParameterForFundRequest is called. Only the pay-center call reads
        /// it.
        /// </summary>
        private string _fundRequestStatus;
        private bool _showAllotmentStage;
        public bool ShowAllotmentStage
        {
            get => _showAllotmentStage;
            set => Set(() => ShowAllotmentStage, ref _showAllotmentStage, value);
        }

        private bool _showInvoiceDetails;
        public bool ShowInvoiceDetails
        {
            get => _showInvoiceDetails;
            set => Set(() => ShowInvoiceDetails, ref _showInvoiceDetails, value);
        }


        #region Constructor
        public DashboardAllotmentDetailsCollectionViewModel(INavigationContext context, bool isForShipManOffice) : base(context, false)
        {
            AutoPage = true;
            IsForShipManOffice = isForShipManOffice;
        }

        #endregion


        #region Method
        public void SetRequestParameter(PayrollSummaryRequest requestParameter, DashboardAllotmentStatusTracker dashboardAllotmentStatus)
        {
            _payrollRequest = requestParameter;
            _allotmentStage = dashboardAllotmentStatus;
            // At most one flag ends up true. PendingAllotments shows the stage, FundRequested
            // shows invoice details, and any other stage hides both.
            ShowAllotmentStage = _allotmentStage == DashboardAllotmentStatusTracker.PendingAllotments;
            ShowInvoiceDetails = _allotmentStage == DashboardAllotmentStatusTracker.FundRequested;
        }

        /// <summary>
        /// Leaves the stage and both visibility flags as they were.
        /// </summary>
        public void SetRequestParameterForFundRequest(PayrollSummaryRequest requestParameter, string fundRequeststatus)
        {
            _payrollRequest = requestParameter;
            _fundRequestStatus = fundRequeststatus;
        }

        protected override async Task<ScrollResult<List<CrewPostAllotmentDetailsViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // A request whose FromDate still holds its default value is treated as not ready, and
            // no call is made.
            if (_payrollRequest != null && _payrollRequest.FromDate != default)
            {
                PagedResponse<List<CrewPostAllotmentDetails>> result = null;
                AddIsBusy();
                try
                {
                    if (IsForShipManOffice)
                    {
                        // The fleet id travels as the Identifier of a new
                        // PayrollMenuHierarchyItem. The pay-center branch below passes it the same
                        // way.
                        result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetOverallShipManOfficeAllotmentDetails(request, new PayrollMenuHierarchyItem() { Identifier = _payrollRequest.FleetId }, _payrollRequest.FromDate, _allotmentStage, token);
                    }
                    else
                    {
                        result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetOverallPayCenterAllotmentDetails(request, new PayrollMenuHierarchyItem() { Identifier = _payrollRequest.FleetId }, _payrollRequest.FromDate, _fundRequestStatus, token);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // Guards against a null response, a null list and an empty list alike.
                if (result != null && result.Result != null && result.Result.Any())
                {
                    // The paging metadata is passed through unchanged from the service response.
                    var response = new ScrollResult<List<CrewPostAllotmentDetailsViewModel>>(
                        result.Result.Select(x => new CrewPostAllotmentDetailsViewModel(x, NavigationContext, false)).ToList(),
                        result.TotalPages,
                        result.TotalRecords,
                        result.PageSize,
                        result.PageNumber
                        );
                    return response;

                }
            }
            // Reached when the request is not ready, the call was cancelled or the page had no
            // rows.
            return ScrollResult<List<CrewPostAllotmentDetailsViewModel>>.EmptyResult();
        }

        public override void Cleanup()
        {
            // With the request cleared, later GetItems calls return the empty result.
            _payrollRequest = null;
            base.Cleanup();
        }

        #endregion
    }
}
