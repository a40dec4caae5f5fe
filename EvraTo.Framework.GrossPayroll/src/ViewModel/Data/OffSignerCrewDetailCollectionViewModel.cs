/*
 * Supplies pages of off-signer crew for one payroll request to a scrolling grid, and opens an
 * earnings dialog for a chosen crew member. SetRequestParameter stores the request, and both
 * GetItems and the navigation command read it, so it must be set before pages are fetched. Without
 * a request holding both dates and at least one status id, every page comes back empty. Each
 * fetched response is wrapped in a row view model, and extra-crew rows get a label. Cleanup drops
 * the request before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// View model to maintain collection of crew off signers
    /// </summary>
    public class OffSignerCrewDetailCollectionViewModel : BaseScrollCollection<OffSignerCrewDetailResponseViewModel>
    {
        #region properties

        /// <summary>
        /// Request parameters
        /// </summary>
        private PayrollSummaryRequest _payrollRequest;

        /// <summary>
        /// Backing Field for PeriodDate property
        /// </summary>
        private string _periodDate;

        /// <summary>
        /// Property to store period date
        /// </summary>
        public string PeriodDate
        {
            get => _periodDate;
            set => Set(() => this.PeriodDate, ref _periodDate, value);
        }

        #region Commands

        /// <summary>
        /// Backing field for NavigateToCrewContractCommand
        /// </summary>
        private RelayCommand<OffSignerCrewDetailResponseViewModel> _navigateToCrewContractCommand;

        /// <summary>
        /// Command to navigate to crew earning and deductions grid details view
        /// </summary>
        public RelayCommand<OffSignerCrewDetailResponseViewModel> NavigateToCrewContractCommand => _navigateToCrewContractCommand
            ?? (_navigateToCrewContractCommand = new RelayCommand<OffSignerCrewDetailResponseViewModel>(NavigateToCrewContract));

        #endregion

        #endregion properties

        #region constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="context">Navigation context</param>
        public OffSignerCrewDetailCollectionViewModel(INavigationContext context) : base(context, false)
        {
            AutoPage = true;
        }

        #endregion constructors

        #region methods

        private void NavigateToCrewContract(OffSignerCrewDetailResponseViewModel selectedCrew)
        {
            if (selectedCrew != null)
            {
                // CrewStatus comes from the first status id in the stored request when it has any,
                // and otherwise from the row. A request with ids [a, b] gives a for every crew
                // member opened.
                var summaryCrew = new CrewEarningDeductionSummaryResponse
                {
                    CrewFirstName = selectedCrew.CrewForeName,
                    CrewLastName = selectedCrew.CrewSurname,
                    CrewMiddleName = selectedCrew.CrewMiddleName,
                    CrewId = selectedCrew.CrewId,
                    SetId = selectedCrew.SetId,
                    ContractId = selectedCrew.ContractId,
                    RankDescription = selectedCrew.RankDescription,
                    DepartmentName = selectedCrew.Department,
                    PPCId = selectedCrew.PeriodTransactionHeaderId,
                    CrewStatus = this._payrollRequest != null && this._payrollRequest.StatusIdList != null && this._payrollRequest.StatusIdList.Any() ?
                      this._payrollRequest.StatusIdList.FirstOrDefault() : selectedCrew.CrewStatus
                };

                // The dialog receives its inputs as named entries. PayRollPeriodStartDate is added
                // only when the stored request has a FromDate other than DateTime's default.
                Dictionary<string, object> args = new Dictionary<string, object>();
                args.Add("VesselId", selectedCrew.VesId);
                args.Add("PayRollPeriodDate", PeriodDate);
                args.Add("VesselName", selectedCrew.VesselName);
                args.Add("CrewDetail", summaryCrew);
                if(_payrollRequest != null && _payrollRequest.FromDate != default)
                    args.Add("PayRollPeriodStartDate", _payrollRequest.FromDate);

                VMService.ModuleNavigationService.GrossPayroll.NavigateToEarningsAndContributionsDialogView(NavigationContext, args);
            }
        }

        /// <summary>
        /// Method to set the request parameters
        /// </summary>
        /// <param name="requestParameter">Request parameters</param>
        public void SetRequestParameter(PayrollSummaryRequest requestParameter)
        {
            // Keeps the caller's object itself, so later changes made to it are seen by the next
            // fetch and by navigation.
            _payrollRequest = requestParameter;
        }

        /// <summary>
        /// Method to get list off off signer crews
        /// </summary>
        /// <param name="request">Request object</param>
        /// <param name="token">Cancellation token</param>
        /// <returns>list of crew off signers</returns>
        protected override async Task<ScrollResult<List<OffSignerCrewDetailResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Both dates must differ from default(DateTime) and the status list must be non-empty.
            // Otherwise the service is not called and an empty result is returned.
            if (_payrollRequest != null && _payrollRequest.FromDate != default &&
                _payrollRequest.ToDate != default && _payrollRequest.StatusIdList != null &&
                _payrollRequest.StatusIdList.Any())
            {
                PagedResponse<List<OffSignerCrewDetailResponse>> result = null;

                // The busy count is raised before the call and removed in finally, so a cancelled
                // or failed call still clears it.
                AddIsBusy();

                var searchRequest = new CorePagedRequest<PayrollSummaryRequest>(request, _payrollRequest);

                try
                {
                    // A cancellation is swallowed and leaves result null, which falls through to
                    // the empty result. Any other exception propagates after the busy count is
                    // removed.
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetOffSignerCrewListPaged(searchRequest, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // A page with no rows returns EmptyResult rather than a result carrying the
                // service's paging counts.
                if (result != null && result.Result != null && result.Result.Any())
                {
                    // Total pages, total records, page size and page number are passed through
                    // unchanged from the service response.
                    var response = new ScrollResult<List<OffSignerCrewDetailResponseViewModel>>(result.Result.Select(x => new OffSignerCrewDetailResponseViewModel(x, NavigationContext)).ToList(),
                        result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);

                    foreach (var item in response.Result)
                    {
                        // Rows not flagged as extra crew keep whatever short code and description
                        // they were created with.
                        if (item.IsExtraCrew == true)
                        {
                            item.ExtraCrewShortCode = "Ex";
                            item.ExtraCrewDescription = "Extra Crew";
                        }
                    }

                    return response;
                }
            }

            return ScrollResult<List<OffSignerCrewDetailResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Clean up for all variables
        /// </summary>
        public override void Cleanup()
        {
            // After cleanup, GetItems returns empty and navigation falls back to the row's status
            // until SetRequestParameter is called again.
            this._payrollRequest = null;
            base.Cleanup();
        }

        #endregion methods
    }
}
