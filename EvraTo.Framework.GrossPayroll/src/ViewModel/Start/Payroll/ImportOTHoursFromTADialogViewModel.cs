/*
 * Builds the list of crew whose overtime hours can be pulled from Time & Attendance into one
 * payroll period, then sends the selected rows to payroll in one sync call. RefreshAsync copies
 * the caller's dictionary into fields, then GetCrewListToSync starts three root fetches in
 * parallel. Each root's completion callback starts dependent fetches, and some of those chain
 * further lookups, each storing its result in its own response field. When every chain has
 * finished, JoinApiResponses joins those fields into PayrollOTHoursTA rows and fills
 * CrewListToSync. Selection changes re-check ImportCommand, and a successful import runs the
 * caller's callback and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.CrewAttendance;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.Entity;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.EntityWrapper;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    /// <summary>
    /// View Model for Import OT Hours From TA Dialog
    /// </summary>
    /// <seealso cref="BaseNavigationViewModel" />
    public class ImportOTHoursFromTADialogViewModel : BaseNavigationViewModel
    {
        #region Private Members

        #region OnSuccess Callbacks

        // External

        /// <summary>
        /// Represents the Action to invoke on the sync of Overtime Hours with Time Attendance successfully.
        /// </summary>
        private Action _onSyncOTHoursSuccess;

        #endregion

        #region Parameters

        /// <summary>
        /// The vessel Id
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The vessel name
        /// </summary>
        private string _vesselName;       
        #endregion       

        #region API Responses

        /// <summary>
        /// Root fetch result: the payroll period crew rows for PayPeriod.PayId. Each row drives the
        /// join and supplies the crew, service, contract and period crew ids that the chained
        /// lookups use.
        /// </summary>
        private List<PayrollPeriodTranHeaderResponse> _payrollPeriodTranHeadersResponse;

        /// <summary>
        /// Payroll item names for the overtime hours code. Their PsnId values restrict the period
        /// inputs fetch to that item.
        /// </summary>
        private List<CrewPayscaleItemNamesResponse> _crewPayscaleItemNamesResponse;

        /// <summary>
        /// Timesheets within the pay period dates that are not yet synced to payroll. Their AstsId
        /// values feed the timesheet detail fetch and the join's timesheet match.
        /// </summary>
        private List<AttendanceSessionTimesheetResponse> _attendanceSessionTimesheetsResponse;

        private List<CrewPersonalDetailsResponse> _crewPersonalDetailsResponse;

        /// <summary>
        /// Matched on SetId in the join. The budgeted rank, or the rank when no budgeted rank is
        /// set, chooses which rank is looked up for each service.
        /// </summary>
        private List<CrewServiceDetailResponse> _crewServiceDetailsResponse;

        /// <summary>
        /// Supplies the PswId used for the payscale item lookup and the PbsId copied into each
        /// joined row.
        /// </summary>
        private List<CrewContractResponse> _crewContractDetailsResponse;

        /// <summary>
        /// Overtime input values per period crew row. They are left-joined, so a row without one
        /// keeps a null PpiId and OtHoursGPY.
        /// </summary>
        private List<PayrollPeriodInputsResponse> _payrollPeriodInputsResponse;

        /// <summary>
        /// Per-service timesheet details. The join requires a match here, and their OtMinutes
        /// become OtMinutesTA.
        /// </summary>
        private List<AttendanceSessionTimesheetDetailResponse> _attendanceSessionTimesheetsDetailsResponse;

        private List<NationalityDetailsResponse> _nationalityDetailsResponse;

        private List<CrewRanksDetailsResponse> _crewRanksResponse;

        private List<PayrollPayscaleItemsResponse> _payrollPayscaleItemsResponse;

        private List<CrewRankCategoryResponse> _crewRankCategoryDetailsResponse;

        /// <summary>
        /// Department lookups keyed by DepId from the rank responses. They are left-joined, so a
        /// missing department leaves the department name and short code null.
        /// </summary>
        private List<DepartmentDetailsResponse> _departmentDetailsResponse;

        #endregion

        #region View Model Properties

        /// <summary>
        /// Represents the client name.
        /// </summary>
        private string _clientName;
        /// <summary>
        /// Gets or sets the client name.
        /// </summary>
        public string ClientName
        {
            get { return _clientName; }
            // Set stores the value and raises PropertyChanged only when the value differs. That
            // notification is what refreshes the dialog's bound header.
            set { Set(() => ClientName, ref _clientName, value); }
        }
        
        /// <summary>
        /// Represents the pay period.
        /// </summary>
        private PayrollPeriodHeaderViewModel _payPeriod;
        /// <summary>
        /// Gets or sets the pay period.
        /// </summary>
        public PayrollPeriodHeaderViewModel PayPeriod
        {
            get { return _payPeriod; }
            // Read by every fetch guard, by the row wrapper and by Import. It is replaced on each
            // RefreshAsync that carries a PayPeriod key and cleaned up in Cleanup.
            set { Set(() => PayPeriod, ref _payPeriod, value); }
        }

        /// <summary>
        /// Represents the list of crew having OT Hours synced from Time & Attendance.
        /// </summary>
        private SpecialisedObservableCollection<PayrollOTHoursTAViewModel> _crewListToSync;  
        /// <summary>
        /// Gets or sets the list of crew having OT Hours synced from Time & Attendance.
        /// </summary>
        public SpecialisedObservableCollection<PayrollOTHoursTAViewModel> CrewListToSync
        {
            get { return _crewListToSync; }
            // Assigning a new collection here would leave the OnSelectedItemsChanged handler
            // attached to the old instance. The load path therefore resets the existing collection
            // instead of replacing it.
            set { Set(() => CrewListToSync, ref _crewListToSync, value); }
        }

        /// <summary>
        /// Represents whether to display the Error column in the to be synced OT Hours crew list.
        /// </summary>
        private bool _displayErrorColumn;
        /// <summary>
        /// Gets or sets whether to display the Error column in the to be synced OT Hours crew list.
        /// </summary>
        public bool DisplayErrorColumn
        {
            get { return _displayErrorColumn; }
            // JoinApiResponses sets this to true when any loaded row reports HasErrors.
            set { Set(() => DisplayErrorColumn, ref _displayErrorColumn, value); }
        }
        #endregion

        #region View Model Commands

        /// <summary>
        /// Represents the command to sync the OT Hours from Time & Attendance to Gross Payroll.
        /// </summary>
        private RelayCommand _importCommand;
        /// <summary>
        /// Gets the command to sync the OT Hours from Time & Attendance to Gross Payroll.
        /// </summary>
        public RelayCommand ImportCommand
        {
            // Created on first access. RelayCommand calls CanImport whenever the view asks whether
            // the command can run, and RaiseCommandChanges forces that check again. Cleanup nulls
            // the field, so a later access builds a fresh command.
            get { return _importCommand ?? (_importCommand = new RelayCommand(Import, CanImport)); }
        }
        #endregion

        #endregion
        
        #region Constructor

        /// <summary>
        /// Initializes a new instance of ImportOTHoursFromTADialogViewModel class.
        /// </summary>
        public ImportOTHoursFromTADialogViewModel()
            : base("Sync Time & Attendance - OT Hours", "Sync Time & Attendance - OT Hours")
        {
        }
        #endregion
        
        #region Initialisation Methods

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        protected override void Initialise()
        {
            // Created before any refresh, so the load path can reset and refill one long-lived
            // collection.
            CrewListToSync = new SpecialisedObservableCollection<PayrollOTHoursTAViewModel>();
            // Every change in row selection re-checks ImportCommand, so the Import button follows
            // the current selection.
            CrewListToSync.OnSelectedItemsChanged += RaiseCommandChanges;

            base.Initialise();
        }

        /// <summary>
        /// Asynchronously refreshes this instance.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Only a dictionary parameter triggers extraction and a reload. Any other value,
            // including null, goes straight to Refresh.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                ExtractParameter(parameter as Dictionary<string, object>);
                // Awaited so the crew list is fully joined before the base Refresh runs.
                await GetCrewListToSync();
            }

            // Runs for every parameter, whether or not it is a dictionary.
            Refresh(parameter);
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Re-queries CanImport so the bound Import button enables or disables after the list
            // or the selection changes, then lets the base class refresh its own commands.
            if (ImportCommand != null) ImportCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion
        
        #region Private Methods

        /// <summary>
        /// Extracts the parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractParameter(Dictionary<string, object> parameter)
        {
            // Each key is optional. A missing key keeps the field's earlier value, and a value of
            // the wrong type becomes null through the as cast.
            if (parameter.ContainsKey("ClientName"))
            {
                ClientName = parameter["ClientName"] as string;
            }

            if (parameter.ContainsKey("PayPeriod"))
            {
                // A null pay period makes GetCrewListToSync skip loading and keeps CanImport
                // false.
                PayPeriod = parameter["PayPeriod"] as PayrollPeriodHeaderViewModel;
            }

            if (parameter.ContainsKey("VesselId"))
            {
                // Vessel id and name play no part in loading. They are copied onto each wrapped
                // row in GetPayrollOTHoursTAWrapped.
                _vesselId = parameter["VesselId"] as string;
            }

            if (parameter.ContainsKey("VesselName"))
            {
                _vesselName = parameter["VesselName"] as string;
            }

            if (parameter.ContainsKey("Action"))
            {
                // Stored here and invoked by Import after a successful sync. Cleanup drops it.
                _onSyncOTHoursSuccess = parameter["Action"] as Action;
            }
        }

        /// <summary>
        /// Gets the crew list to sync.
        /// </summary>
        /// <returns></returns>
        private async Task GetCrewListToSync()
        {
            // Without a pay period id nothing is loaded and the list is not reset, so the rows
            // from an earlier load remain.
            if (PayPeriod != null && !string.IsNullOrWhiteSpace(PayPeriod.PayId))
            {
                try
                {
                    // Reset Crew List to be Synced
                    ResetCrewListToSync();

                    // Clear/Initialise API Response Lists
                    ClearApiResponseLists();
                    // These must be empty lists, not null. A fetch that is skipped or cancelled
                    // leaves its field as this empty list, so the callbacks' Any checks and the
                    // join never enumerate null.
                    InitialiseApiResponseLists();

                    // Busy state is raised once for the whole chain of fetches and removed again
                    // in the finally block.
                    AddIsBusy();
                    // The same token is passed to every fetch in this load.
                    CancellationToken token = GetCurrentCancellationToken();

                    // Arguments required to invoke subsequent API Calls after each response of Api Response Lists
                    List<string> ppcIds = new List<string>();
                    // These id lists are shared by the three root callbacks. Those callbacks can
                    // run on thread pool threads at the same time, because each fetch awaits with
                    // ConfigureAwait(false).
                    List<string> setIds = new List<string>();
                    List<string> psnIds = new List<string>();
                    List<string> astsIds = new List<string>();
                    // Guards how ids from different roots are paired. Period inputs need ppcIds
                    // together with psnIds, and timesheet details need astsIds together with
                    // setIds. Each pair is filled by two independent root fetches.
                    object idsLock = new object();

                    // Callback methods to invoke subsequent API Calls after each response of Api Response Lists
                    Func<Task> onPayrollPeriodTranHeadersFetchComplete = async () =>
                    {
                        // Runs after the tran header fetch, even when that fetch was cancelled. An
                        // empty response starts no follow-up fetch.
                        if (_payrollPeriodTranHeadersResponse != null && _payrollPeriodTranHeadersResponse.Any())
                        {
                            List<string> crwIds = new List<string>();
                            List<string> ccdIds = new List<string>();
                            List<string> readyPsnIds;
                            List<string> readyAstsIds;

                            // Filling ppcIds and setIds and reading psnIds and astsIds all happen
                            // inside one lock. Each other callback therefore sees these lists
                            // either fully before or fully after this block.
                            lock (idsLock)
                            {
                                _payrollPeriodTranHeadersResponse.ForEach(response =>
                                {
                                    if (!string.IsNullOrWhiteSpace(response.CrwId)) { crwIds.Add(response.CrwId); }
                                    if (!string.IsNullOrWhiteSpace(response.SetId)) { setIds.Add(response.SetId); }
                                    if (!string.IsNullOrWhiteSpace(response.CcdId)) { ccdIds.Add(response.CcdId); }
                                    if (!string.IsNullOrWhiteSpace(response.PpcId)) { ppcIds.Add(response.PpcId); }
                                });
                                // If the payscale names callback has not run yet, this is still
                                // the empty initial list, and GetPayrollPeriodInputs skips. That
                                // callback later reads the filled ppcIds and makes the request
                                // itself. Example: names finish first with two PsnIds, then
                                // headers finish with three PpcIds, so this callback sends the
                                // inputs request.
                                readyPsnIds = psnIds;
                                // Timesheet details use the same handshake. Whichever of this
                                // callback and the timesheet callback takes the lock second holds
                                // both astsIds and setIds.
                                readyAstsIds = astsIds;
                            }

                            // The five dependent fetches run in parallel. Three of them chain
                            // further lookups inside themselves: nationality, ranks with
                            // categories and departments, and payscale items. This await ends once
                            // all of those have finished.
                            await Task.WhenAll(GetCrewPersonalDetails(crwIds, token), GetCrewServiceDetails(setIds, token),
                                GetCrewContractDetails(ccdIds, token), GetPayrollPeriodInputs(ppcIds, readyPsnIds, token),
                                GetAttendanceSessionTimesheetDetails(readyAstsIds, setIds, token));
                        }
                    };

                    // Runs after the payscale item names fetch. Its ids are the overtime hours
                    // item ids used to filter the period inputs.
                    Func<Task> onCrewPayscaleItemNamesFetchComplete = async () =>
                    {
                        if (_crewPayscaleItemNamesResponse != null && _crewPayscaleItemNamesResponse.Any())
                        {
                            List<string> names = _crewPayscaleItemNamesResponse.Where(response => !string.IsNullOrWhiteSpace(response.PsnId))
                                .Select(response => response.PsnId).ToList();
                            List<string> readyPpcIds;
                            lock (idsLock)
                            {
                                // Publishing the names and copying ppcIds inside the same lock
                                // ensures that at least one of the two callbacks sees both lists
                                // filled.
                                psnIds = names;
                                // ToList takes a snapshot under the lock, so the request is built
                                // from a list that no other callback writes to afterwards.
                                readyPpcIds = ppcIds.ToList();
                            }

                            await GetPayrollPeriodInputs(readyPpcIds, names, token);
                        }
                    };

                    // Runs after the timesheet fetch. It pairs timesheet ids with the service ids
                    // from the headers in the same way that the names callback pairs its ids.
                    Func<Task> onAttendanceSessionTimesheetsFetchComplete = async () =>
                    {
                        if (_attendanceSessionTimesheetsResponse != null && _attendanceSessionTimesheetsResponse.Any())
                        {
                            List<string> timesheetIds = _attendanceSessionTimesheetsResponse.Where(response => !string.IsNullOrWhiteSpace(response.AstsId))
                                .Select(response => response.AstsId).ToList();
                            List<string> readySetIds;
                            lock (idsLock)
                            {
                                // Replaces the shared list rather than filling it, so the headers
                                // callback reads either the empty initial list or the complete set
                                // of timesheet ids.
                                astsIds = timesheetIds;
                                readySetIds = setIds.ToList();
                            }

                            await GetAttendanceSessionTimesheetDetails(timesheetIds, readySetIds, token);
                        }
                    };

                    // Get the Data from API Calls
                    await Task.WhenAll(GetPayrollPeriodTranHeaders(token, onPayrollPeriodTranHeadersFetchComplete),
                        GetCrewPayscaleItemNames(token, onCrewPayscaleItemNamesFetchComplete),
                        GetAttendanceSessionTimesheets(token, onAttendanceSessionTimesheetsFetchComplete));

                    // Join the API Responses to form the Crew List to be Synced
                    JoinApiResponses();

                    RemoveIsBusy();
                }
                catch (OperationCanceledException ex)
                {
                    /* Do nothing as the current operation will be cancelled when a new search is invoked. */
                }
                finally
                {
                    // Runs on success, on cancellation and on any other exception, so the busy
                    // state is cleared however the load ends.
                    RemoveIsBusy();
                }
            }
        }        
      
        /// <summary>
        /// Gets the payroll period tran headers.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="onFetchComplete">The on fetch complete.</param>
        /// <returns></returns>
        private async Task GetPayrollPeriodTranHeaders(CancellationToken token, Func<Task> onFetchComplete = null)
        {
            // The request is keyed on the pay id. Without one, the callback is not invoked either,
            // so no chained fetch starts.
            if (PayPeriod != null && !string.IsNullOrWhiteSpace(PayPeriod.PayId))
            {
                PayrollPeriodTranHeaderRequest request = new PayrollPeriodTranHeaderRequest();
                request.PayId = PayPeriod.PayId;
                // The seven statuses listed here limit which period crew rows are returned. A row
                // in any other status is never loaded, so it cannot be synced.
                request.PayrollStatuses = new List<string>() { EnumsHelper.GetKeyValue(PayrollStatus.Open), EnumsHelper.GetKeyValue(PayrollStatus.Review),
                    EnumsHelper.GetKeyValue(PayrollStatus.Ready), EnumsHelper.GetKeyValue(PayrollStatus.Approved), EnumsHelper.GetKeyValue(PayrollStatus.WaitingOperations),
                    EnumsHelper.GetKeyValue(PayrollStatus.WaitingForApprover), EnumsHelper.GetKeyValue(PayrollStatus.WaitingFinance)};

                try
                {
                    // ConfigureAwait(false) lets the rest of this method and the callback continue
                    // off the UI thread. That is why the callbacks lock their shared id lists.
                    List<PayrollPeriodTranHeaderResponse> response = await VMService.DataService.CrewPayrollAPI.GetPayrollPeriodTranHeaders(request, token).ConfigureAwait(false);
                    // A null response is stored as an empty list, so the callback's Any check and
                    // the join never meet null.
                    _payrollPeriodTranHeadersResponse = response ?? new List<PayrollPeriodTranHeaderResponse>();
                }
                catch (OperationCanceledException ex) { /* Do nothing */  }

                // Runs after success or cancellation alike. After a cancellation the field still
                // holds the empty list from InitialiseApiResponseLists, so the callback does
                // nothing.
                if (onFetchComplete != null) { await onFetchComplete(); }
            }
        }

        /// <summary>
        /// Gets the crew pay scale item names.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="onFetchComplete">The on fetch complete.</param>
        private async Task GetCrewPayscaleItemNames(CancellationToken token, Func<Task> onFetchComplete = null)
        {
            CrewPayscaleItemNamesRequest request = new CrewPayscaleItemNamesRequest();
            // Only the overtime hours code is requested, which narrows the later period inputs to
            // that one payroll item.
            request.PsnCodes = new List<string>() { EnumsHelper.GetKeyValue(PayrollPayscaleCodes.OvertimeHours) };

            try
            {
                List<CrewPayscaleItemNamesResponse> response = await VMService.DataService.CrewPayrollAPI.GetCrewPayscaleItemNames(request, token).ConfigureAwait(false);
                _crewPayscaleItemNamesResponse = response ?? new List<CrewPayscaleItemNamesResponse>();
            }
            catch (OperationCanceledException ex) { /* Do nothing */  }

            // This root fetch has no pay period guard of its own, so its callback runs whenever
            // the method is called.
            if (onFetchComplete != null) { await onFetchComplete(); }
        }

        /// <summary>
        /// Gets the attendance session timesheets.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="onFetchComplete">The on fetch complete.</param>
        /// <returns></returns>
        private async Task GetAttendanceSessionTimesheets(CancellationToken token, Func<Task> onFetchComplete = null)
        {
            // Needs only a period to exist; the pay id is not part of this request.
            if (PayPeriod != null)
            {
                AttendanceSessionTimesheetRequest request = new AttendanceSessionTimesheetRequest();
                // Both bounds are passed as midnight of their day, so any time of day on the
                // period dates is dropped.
                request.FromDate = PayPeriod.PayPeriodStartDate.Date;
                request.ToDate = PayPeriod.PayPeriodEndDate.Date;
                // Timesheets already synced to payroll are excluded, so they never reach the join
                // or the import.
                request.FetchSyncedToPayroll = false;

                try
                {
                    List<AttendanceSessionTimesheetResponse> response = await VMService.DataService.CrewAttendanceAPI.GetAttendanceSessionTimesheets(request, token).ConfigureAwait(false);
                    _attendanceSessionTimesheetsResponse = response ?? new List<AttendanceSessionTimesheetResponse>();
                }
                catch (OperationCanceledException ex) { /* Do nothing */  }

                if (onFetchComplete != null) { await onFetchComplete(); }
            }
        }

        /// <summary>
        /// Gets the attendance session timesheet details.
        /// </summary>
        /// <param name="astsIds">The asts ids.</param>
        /// <param name="setIds">The set ids.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetAttendanceSessionTimesheetDetails(List<string> astsIds, List<string> setIds, CancellationToken token)
        {
            // Both id lists must be non-empty. When one root callback calls this before the other
            // has filled its list, one list is empty and no request is sent.
            if (astsIds != null && astsIds.Any() && setIds != null && setIds.Any())
            {
                AttendanceSessionTimesheetDetailRequest request = new AttendanceSessionTimesheetDetailRequest();
                // Blank ids are dropped and duplicates removed before sending. Every id-based
                // fetch below does the same to its ids.
                request.AstsIds = astsIds.Where(id => !string.IsNullOrWhiteSpace(id)).Distinct().ToList();
                request.SetIds = setIds.Where(id => !string.IsNullOrWhiteSpace(id)).Distinct().ToList();

                try
                {
                    List<AttendanceSessionTimesheetDetailResponse> response = await VMService.DataService.CrewAttendanceAPI.GetAttendanceSessionTimesheetDetails(request, token).ConfigureAwait(false);
                    _attendanceSessionTimesheetsDetailsResponse = response ?? new List<AttendanceSessionTimesheetDetailResponse>();
                }
                catch (OperationCanceledException ex) { /* Do nothing */  }
            }
        }

        /// <summary>
        /// Gets the crew personal details.
        /// </summary>
        /// <param name="crwIds">The CRW ids.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetCrewPersonalDetails(List<string> crwIds, CancellationToken token)
        {
            if (crwIds != null && crwIds.Any())
            {
                // Get the list of Crew Details.
                CrewPersonalDetailsRequest request = new CrewPersonalDetailsRequest();
                request.CrewIDs = crwIds.Where(id => !string.IsNullOrWhiteSpace(id)).Distinct().ToList();

                try
                {
                    List<CrewPersonalDetailsResponse> response = await VMService.DataService.CrewAPI.GetCrewPersonalDetails(request, token).ConfigureAwait(false);
                    _crewPersonalDetailsResponse = response ?? new List<CrewPersonalDetailsResponse>();
                }
                catch (OperationCanceledException ex) { /* Do nothing */  }

                // The nationality lookup has to wait for personal details, because the nationality
                // ids come from them.
                if (_crewPersonalDetailsResponse != null && _crewPersonalDetailsResponse.Any())
                {
                    List<string> natIds = _crewPersonalDetailsResponse.Where(response => !string.IsNullOrWhiteSpace(response.NatId)).Select(response => response.NatId).ToList();

                    // Get the Nationality Details.
                    await GetNationalityDetails(natIds, token);
                }
            }
        }

        /// <summary>
        /// Gets the details of crew service.
        /// </summary>
        /// <param name="setIds">The set ids.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetCrewServiceDetails(List<string> setIds, CancellationToken token)
        {
            if (setIds != null && setIds.Any())
            {
                // Get the list of Crew Service Details.
                CrewServiceDetailRequest request = new CrewServiceDetailRequest();
                request.ServiceIDs = setIds.Where(id => !string.IsNullOrWhiteSpace(id)).Distinct().ToList();

                try
                {
                    List<CrewServiceDetailResponse> response = await VMService.DataService.CrewPlanningAPI.GetCrewServiceDetails(request, token).ConfigureAwait(false);
                    _crewServiceDetailsResponse = response ?? new List<CrewServiceDetailResponse>();
                }
                catch (OperationCanceledException ex) { /* Do nothing */  }

                if (_crewServiceDetailsResponse != null && _crewServiceDetailsResponse.Any())
                {
                    // RnkIdBudgeted is used whenever it is non-null, even when it is blank, and
                    // then that row yields no rank id. RankId is used only when RnkIdBudgeted is
                    // null. The join uses the same expression, so ranks match the ids requested
                    // here.
                    List<string> rnkIds = _crewServiceDetailsResponse.Where(response => !string.IsNullOrWhiteSpace(response.RnkIdBudgeted ?? response.RankId)).Select(response => response.RnkIdBudgeted ?? response.RankId).ToList();

                    // Get the Rank Details.
                    await GetCrewRanks(rnkIds, token);
                }
            }
        }

        /// <summary>
        /// Gets the crew contract details.
        /// </summary>
        /// <param name="ccdIds">The CCD ids.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetCrewContractDetails(List<string> ccdIds, CancellationToken token)
        {
            if (ccdIds != null && ccdIds.Any())
            {
                // Get the list of Crew Contract Details.
                CrewContractDetailsRequest request = new CrewContractDetailsRequest();
                request.ContractIDs = ccdIds.Where(id => !string.IsNullOrWhiteSpace(id)).Distinct().ToList();

                try
                {
                    List<CrewContractResponse> response = await VMService.DataService.CrewPlanningAPI.GetCrewContractDetails(request, token).ConfigureAwait(false);
                    _crewContractDetailsResponse = response ?? new List<CrewContractResponse>();
                }
                catch (OperationCanceledException ex) { /* Do nothing */  }
            }

            // This check sits outside the id guard. With no contract ids, the field is still the
            // empty list from InitialiseApiResponseLists, so no payscale lookup starts.
            if (_crewContractDetailsResponse != null && _crewContractDetailsResponse.Any())
            {
                // Payscale items are looked up by contract PswId. The join reads PswCol4 from them
                // as the overtime rate.
                List<string> pswIds = _crewContractDetailsResponse.Where(response => !string.IsNullOrWhiteSpace(response.PswId)).Select(response => response.PswId).ToList();

                // Get the Pay Scale Item Details.
                await GetPayrollPayscaleItems(pswIds, token);
            }
        }

        /// <summary>
        /// Gets the payroll period inputs.
        /// </summary>
        /// <param name="ppcIds">The PPC ids.</param>
        /// <param name="psnIds">The PSN ids.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetPayrollPeriodInputs(List<string> ppcIds, List<string> psnIds, CancellationToken token)
        {
            // Needs both the period crew ids and the overtime item ids. GetCrewListToSync explains
            // how these two lists are brought together.
            if (ppcIds != null && ppcIds.Any() && psnIds != null && psnIds.Any())
            {
                // Get the list of Payroll Period Inputs.
                PayrollPeriodInputsRequest request = new PayrollPeriodInputsRequest();
                request.PpcIds = ppcIds.Where(id => !string.IsNullOrWhiteSpace(id)).Distinct().ToList();
                request.PsnIds = psnIds.Where(id => !string.IsNullOrWhiteSpace(id)).Distinct().ToList();

                try
                {
                    List<PayrollPeriodInputsResponse> response = await VMService.DataService.CrewPayrollAPI.GetPayrollPeriodInputs(request, token).ConfigureAwait(false);
                    _payrollPeriodInputsResponse = response ?? new List<PayrollPeriodInputsResponse>();
                }
                catch (OperationCanceledException ex) { /* Do nothing */  }
            }
        }

        /// <summary>
        /// Gets the nationality details.
        /// </summary>
        /// <param name="natIds">The nat ids.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetNationalityDetails(List<string> natIds, CancellationToken token)
        {
            if (natIds != null && natIds.Any())
            {
                // Get the list of Nationality Details.
                CrewNationalityRequest request = new CrewNationalityRequest();
                request.NationalityIDs = natIds.Where(id => !string.IsNullOrWhiteSpace(id)).Distinct().ToList();

                try
                {
                    List<NationalityDetailsResponse> response = await VMService.DataService.NationalityAPI.GetNationalityDetails(request, token).ConfigureAwait(false);
                    _nationalityDetailsResponse = response ?? new List<NationalityDetailsResponse>();
                }
                catch (OperationCanceledException ex) { /* Do nothing */  }
            }
        }

        /// <summary>
        /// Gets the crew ranks.
        /// </summary>
        /// <param name="rnkIds">The RNK ids.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetCrewRanks(List<string> rnkIds, CancellationToken token)
        {
            if (rnkIds != null && rnkIds.Any())
            {
                // Get the list of Crew Ranks.
                CrewRanksDetailsRequest request = new CrewRanksDetailsRequest();
                request.RankIDs = rnkIds.Where(id => !string.IsNullOrWhiteSpace(id)).Distinct().ToList();
                // Inactive ranks are included, so a service whose rank is marked inactive still
                // gets its rank, category and department in the join.
                request.IncludeInactive = true;

                try
                {
                    List<CrewRanksDetailsResponse> response = await VMService.DataService.CrewAPI.GetCrewRanks(request, token).ConfigureAwait(false);
                    _crewRanksResponse = response ?? new List<CrewRanksDetailsResponse>();
                }
                catch (OperationCanceledException ex) { /* Do nothing */  }

                // Category and department ids come only from the rank response, so these lookups
                // cannot start before the ranks arrive.
                if (_crewRanksResponse != null && _crewRanksResponse.Any())
                {
                    List<string> ccaIds = new List<string>();
                    List<string> depIds = new List<string>();

                    _crewRanksResponse.ForEach(response =>
                    {
                        if (!string.IsNullOrWhiteSpace(response.CcaId)) { ccaIds.Add(response.CcaId); }
                        if (!string.IsNullOrWhiteSpace(response.DepId)) { depIds.Add(response.DepId); }
                    });

                    // Get the Rank Category Details and Department Details.
                    await Task.WhenAll(GetCrewRankCategoryDetails(ccaIds, token), GetDepartmentDetailsByDeptId(depIds, token));
                }
            }
        }

        /// <summary>
        /// Gets the payroll payscale items.
        /// </summary>
        /// <param name="pswIds">The PSW ids.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetPayrollPayscaleItems(List<string> pswIds, CancellationToken token)
        {
            if (pswIds != null && pswIds.Any())
            {
                // Get the list of Pay Scale Items.
                PayrollPayscaleItemsRequest request = new PayrollPayscaleItemsRequest();
                request.PswIds = pswIds.Where(id => !string.IsNullOrWhiteSpace(id)).Distinct().ToList();

                try
                {
                    List<PayrollPayscaleItemsResponse> response = await VMService.DataService.CrewPayrollAPI.GetPayrollPayscaleItems(request, token).ConfigureAwait(false);
                    _payrollPayscaleItemsResponse = response ?? new List<PayrollPayscaleItemsResponse>();
                }
                catch (OperationCanceledException ex) { /* Do nothing */  }
            }
        }
        
        /// <summary>
        /// Gets the crew rank category details.
        /// </summary>
        /// <param name="ccaIds">The cca ids.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetCrewRankCategoryDetails(List<string> ccaIds, CancellationToken token)
        {
            if (ccaIds != null && ccaIds.Any())
            {
                // Get the list of Rank Category Details.
                CrewRankCategoryRequest request = new CrewRankCategoryRequest();
                request.RankCategoryIds = ccaIds.Where(id => !string.IsNullOrWhiteSpace(id)).Distinct().ToList();

                try
                {
                    List<CrewRankCategoryResponse> response = await VMService.DataService.CrewAPI.GetCrewRankCategoryDetails(request, token).ConfigureAwait(false);
                    _crewRankCategoryDetailsResponse = response ?? new List<CrewRankCategoryResponse>();
                }
                catch (OperationCanceledException ex) { /* Do nothing */  }
            }
        }

        /// <summary>
        /// Gets the department details by department identifier.
        /// </summary>
        /// <param name="depIds">The dep ids.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetDepartmentDetailsByDeptId(List<string> depIds, CancellationToken token)
        {
            if (depIds != null && depIds.Any())
            {
                // Get the list of Department Details.
                DepartmentDetailsRequest request = new DepartmentDetailsRequest();
                request.DeptIds = depIds.Where(id => !string.IsNullOrWhiteSpace(id)).Distinct().ToList();

                try
                {
                    List<DepartmentDetailsResponse> response = await VMService.DataService.AccountServiceOMNI.GetDepartmentDetailsByDeptId(request, token).ConfigureAwait(false);
                    _departmentDetailsResponse = response ?? new List<DepartmentDetailsResponse>();
                }
                catch (OperationCanceledException ex) { /* Do nothing */  }
            }
        }
      
        /// <summary>
        /// Resets the crew list to sync.
        /// </summary>
        private void ResetCrewListToSync()
        {
            // The existing instance is reset rather than replaced, so the selection handler
            // attached in Initialise stays in place.
            if (CrewListToSync != null)
            {
                CrewListToSync.Reset();
            }
        }
        
        /// <summary>
        /// Clears the API response lists.
        /// </summary>
        private void ClearApiResponseLists()
        {
            // Clear the API Response Lists

            if (_payrollPeriodTranHeadersResponse != null)
            {
                // Each list is emptied and then dropped. InitialiseApiResponseLists must run after
                // this and before any fetch or join, because the join enumerates every field and a
                // null source makes LINQ throw.
                _payrollPeriodTranHeadersResponse.Clear();
                _payrollPeriodTranHeadersResponse = null;
            }

            if (_crewPayscaleItemNamesResponse != null)
            {
                _crewPayscaleItemNamesResponse.Clear();
                _crewPayscaleItemNamesResponse = null;
            }

            if (_attendanceSessionTimesheetsResponse != null)
            {
                _attendanceSessionTimesheetsResponse.Clear();
                _attendanceSessionTimesheetsResponse = null;
            }

            if (_crewPersonalDetailsResponse != null)
            {
                _crewPersonalDetailsResponse.Clear();
                _crewPersonalDetailsResponse = null;
            }

            if (_crewServiceDetailsResponse != null)
            {
                _crewServiceDetailsResponse.Clear();
                _crewServiceDetailsResponse = null;
            }

            if (_crewContractDetailsResponse != null)
            {
                _crewContractDetailsResponse.Clear();
                _crewContractDetailsResponse = null;
            }

            if (_payrollPeriodInputsResponse != null)
            {
                _payrollPeriodInputsResponse.Clear();
                _payrollPeriodInputsResponse = null;
            }

            if (_attendanceSessionTimesheetsDetailsResponse != null)
            {
                _attendanceSessionTimesheetsDetailsResponse.Clear();
                _attendanceSessionTimesheetsDetailsResponse = null;
            }

            if (_nationalityDetailsResponse != null)
            {
                _nationalityDetailsResponse.Clear();
                _nationalityDetailsResponse = null;
            }

            if (_crewRanksResponse != null)
            {
                _crewRanksResponse.Clear();
                _crewRanksResponse = null;
            }

            if (_payrollPayscaleItemsResponse != null)
            {
                _payrollPayscaleItemsResponse.Clear();
                _payrollPayscaleItemsResponse = null;
            }

            if (_crewRankCategoryDetailsResponse != null)
            {
                _crewRankCategoryDetailsResponse.Clear();
                _crewRankCategoryDetailsResponse = null;
            }

            if (_departmentDetailsResponse != null)
            {
                _departmentDetailsResponse.Clear();
                _departmentDetailsResponse = null;
            }
        }

        /// <summary>
        /// Initialises the API response lists.
        /// </summary>
        private void InitialiseApiResponseLists()
        {
            // Initialise the API response lists

            _payrollPeriodTranHeadersResponse = new List<PayrollPeriodTranHeaderResponse>();
            // Every response field starts as an empty list. The callbacks call Any on them and the
            // join enumerates them, so none may be null when they run.
            _crewPayscaleItemNamesResponse = new List<CrewPayscaleItemNamesResponse>();
            _attendanceSessionTimesheetsResponse = new List<AttendanceSessionTimesheetResponse>();
            _crewPersonalDetailsResponse = new List<CrewPersonalDetailsResponse>();
            _crewServiceDetailsResponse = new List<CrewServiceDetailResponse>();
            _crewContractDetailsResponse = new List<CrewContractResponse>();
            _payrollPeriodInputsResponse = new List<PayrollPeriodInputsResponse>();
            _attendanceSessionTimesheetsDetailsResponse = new List<AttendanceSessionTimesheetDetailResponse>();
            _nationalityDetailsResponse = new List<NationalityDetailsResponse>();
            _crewRanksResponse = new List<CrewRanksDetailsResponse>();
            _payrollPayscaleItemsResponse = new List<PayrollPayscaleItemsResponse>();
            _crewRankCategoryDetailsResponse = new List<CrewRankCategoryResponse>();
            _departmentDetailsResponse = new List<DepartmentDetailsResponse>();
        }

        /// <summary>
        /// Joins the API responses.
        /// </summary>
        private void JoinApiResponses()
        {
            // Each period crew row must match personal details on CrwId, a service on SetId,
            // timesheet details on SetId and a timesheet on AstsId. Those four joins have no
            // DefaultIfEmpty, so a row missing any of them is dropped. The other sources are left
            // joins that yield null when nothing matches. Any source with several matches produces
            // one result row per match; for example, two detail rows for one service give two
            // result rows.
            List<PayrollOTHoursTA> payrollOtHoursTAResults = (
                from ppc in _payrollPeriodTranHeadersResponse
                from crw in _crewPersonalDetailsResponse.Where(x => ppc != null && x != null && string.Equals(ppc.CrwId, x.CrewId))
                from srv in _crewServiceDetailsResponse.Where(x => ppc != null && x != null && string.Equals(ppc.SetId, x.ServiceId))
                from tsd in _attendanceSessionTimesheetsDetailsResponse.Where(x => ppc != null && x != null && string.Equals(ppc.SetId, x.SetId))
                from asts in _attendanceSessionTimesheetsResponse.Where(x => tsd != null && x != null && string.Equals(tsd.AstsId, x.AstsId))
                from nat in _nationalityDetailsResponse.Where(x => crw != null && x != null && string.Equals(crw.NatId, x.NationalityId)).DefaultIfEmpty()
                from rnk in _crewRanksResponse.Where(x => srv != null && x != null && string.Equals(srv.RnkIdBudgeted ?? srv.RankId, x.RankId)).DefaultIfEmpty()
                from cca in _crewRankCategoryDetailsResponse.Where(x => rnk != null && x != null && string.Equals(rnk.CcaId, x.CcaId)).DefaultIfEmpty()
                from dep in _departmentDetailsResponse.Where(x => rnk != null && x != null && string.Equals(rnk.DepId, x.DeptId)).DefaultIfEmpty()
                from ppi in _payrollPeriodInputsResponse.Where(x => ppc != null && x != null && string.Equals(ppc.PpcId, x.PpcId)).DefaultIfEmpty()
                from ccd in _crewContractDetailsResponse.Where(x => ppc != null && x != null && string.Equals(ppc.CcdId, x.ContractId)).DefaultIfEmpty()
                from psw in _payrollPayscaleItemsResponse.Where(x => ccd != null && x != null && string.Equals(ccd.PswId, x.PswId)).DefaultIfEmpty()
                orderby (cca != null && cca.IsOfficer) descending, (rnk != null ? rnk.RankSequenceNumber : int.MaxValue), crw.SurName, crw.ForeName
                select new PayrollOTHoursTA()
                {
                    // Rows are sorted before this projection. Officers come first, because true
                    // sorts above false in descending order. Then comes rank sequence, with
                    // rankless rows last through int.MaxValue, then surname and forename. Example:
                    // an officer at sequence 5 appears above a non-officer at sequence 1.
                    // OtHoursGPY is null when no input matched and zero when a matched input has
                    // no value.
                    PpcId = ppc?.PpcId,
                    CrwId = crw?.CrewId,
                    SetId = srv?.ServiceId,
                    CrewSurname = crw?.SurName,
                    CrewForename = crw?.ForeName,
                    CrewPcn = crw?.PId,
                    RnkId = rnk?.RankId,
                    RankShortCode = rnk?.ShortCode,
                    RankDescription = rnk?.Description,
                    DepartmentName = dep?.DeptName,
                    DepartmentShortCode = dep?.DeptShortCode,
                    NatId = crw?.NatId,
                    NatDescription = nat?.Description,
                    PalIdStatus = ppc?.PalIdStatus,
                    PpiId = ppi?.PpiId,
                    OtHoursGPY = ppi?.PpiValue.GetValueOrDefault(),
                    OvertimeRate = psw?.PswCol4,
                    AstsId = asts?.AstsId,
                    IsSyncedInPayroll = asts?.IsSyncedInPayroll,
                    OtMinutesTA = tsd?.OtMinutes,
                    CcdId = ccd?.ContractId,
                    PbsId = ccd?.PbsId
                })
                .ToList();

            // With no joined rows, the list stays empty from the reset in GetCrewListToSync. The
            // response lists are then left in place until the next load or Cleanup.
            if (payrollOtHoursTAResults != null && payrollOtHoursTAResults.Any())
            {
                // Clear the API Response Lists
                ClearApiResponseLists();

                // Populate the Crew List to be Synced
                ResetCrewListToSync();

                // Each row is wrapped with the current pay period and vessel values before it is
                // added.
                CrewListToSync.AddRange(payrollOtHoursTAResults.Select(result => GetPayrollOTHoursTAWrapped(result)));

                // The whole collection is passed to MarkSelectedItems as the items to select.
                // RaiseCommandChanges below then re-checks CanImport against that selection.
                CrewListToSync.MarkSelectedItems(CrewListToSync);
                DisplayErrorColumn = CrewListToSync.Any(crew => crew.HasErrors);

                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Gets the payroll ot hours ta wrapped.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns></returns>
        private PayrollOTHoursTAViewModel GetPayrollOTHoursTAWrapped(PayrollOTHoursTA entity)
        {
            // PayStartDate falls back to DateTime's default when no pay period is set. The vessel
            // values come from ExtractParameter and may be null.
            PayrollOTHoursTAViewModel wrap = new PayrollOTHoursTAViewModel(entity, NavigationContext)
            {
                PayName = PayPeriod?.PayName,
                PayStartDate = PayPeriod != null ? PayPeriod.PayPeriodStartDate : default(DateTime),
                VesselId = _vesselId,
                VesselName = _vesselName
            };

            return wrap;
        }

        /// <summary>
        /// Determines whether this instance can import.
        /// </summary>
        /// <returns></returns>
        private bool CanImport()
        {
            // Requires a pay period with an id, a non-empty crew list and at least one selected
            // row. After a load that joins no rows the list is empty, so Import stays disabled.
            return (PayPeriod != null && !string.IsNullOrWhiteSpace(PayPeriod.PayId) && CrewListToSync != null && CrewListToSync.Any() &&
                CrewListToSync.SelectedItems != null && CrewListToSync.SelectedItems.Any());
        }

        /// <summary>
        /// Sync the OT Hours to Gross Payroll.
        /// </summary>
        private async void Import()
        {
            // Applies the same rule as the command guard, so a call without a valid period or
            // selection does nothing.
            if (CanImport())
            {
                // Prepare request
                SyncTimeAttendanceOTHoursPayrollRequest request = new SyncTimeAttendanceOTHoursPayrollRequest();
                // The period status sent is the one PayPeriod held when the dialog was last
                // refreshed.
                request.PayrollPeriod = new PayrollPeriodUpdateRequest() { PAY_ID = PayPeriod.PayId, PAL_ID_Status = PayPeriod.PalIdStatus };

                request.CrewDetails = new List<CrewTimeAttendanceOTHoursPayrollRequest>();
                // Only selected rows are sent; unselected rows remain unsynced.
                foreach (PayrollOTHoursTAViewModel crew in CrewListToSync.SelectedItems)
                {
                    // Each row sends its Time & Attendance hours as the new input value, using
                    // zero when OtHoursTA is null. The period crew id, status, period input id and
                    // timesheet id are sent with it.
                    request.CrewDetails.Add(new CrewTimeAttendanceOTHoursPayrollRequest()
                    {
                        PPC_ID = crew.PpcId,
                        PAL_ID_Status = crew.PalIdStatus,
                        PPI_ID = crew.PpiId,
                        PPI_Value = crew.OtHoursTA.GetValueOrDefault(),
                        ASTS_ID = crew.AstsId
                    });
                }

                // Sync from External System and close popup if synced from
                // Time & Attendance.
                bool isSuccess = false;
                try
                {
                    // The busy state covers only the sync call and is removed in finally, whether
                    // the call succeeds, fails or is cancelled.
                    AddIsBusy();

                    // A cancelled call is swallowed and leaves isSuccess false, which leads to the
                    // failure alert below.
                    isSuccess = await VMService.DataService.CrewPayrollAPI.
                        SyncTimeAndAttendanceOTHoursToPayroll(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException ex)
                {
                    /* Do nothing */
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (isSuccess)
                {
                    // The caller's callback runs before CloseAfterSave closes the dialog.
                    VMService.DialogService.AlertOnUI(MessageType.Success, $"Overtime hours synced successfully from Time & Attendance to Gross Payroll.");

                    // Invoke the callback action after sync finishes.
                    if (_onSyncOTHoursSuccess != null) { _onSyncOTHoursSuccess(); }

                    CloseAfterSave();
                }
                else
                {
                    // The dialog stays open with the same list and selection, so the import can be
                    // tried again.
                    VMService.DialogService.AlertOnUI(MessageType.Failed, $"Failed to sync overtime hours from Time & Attendance to Gross Payroll.");
                }
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Cleans up the resources (event listeners & child view models) used by this view model.
        /// </summary>
        public override void Cleanup()
        {
            // With the callback set to null, a later successful Import no longer calls back into
            // the caller.
            _onSyncOTHoursSuccess = null;
            ClearApiResponseLists();

            if (_payPeriod != null)
            {
                // PayPeriod is cleaned up here too, so the object passed in through the parameter
                // dictionary is treated as owned by this dialog from then on.
                _payPeriod.Cleanup();
                _payPeriod = null;
            }

            if (_crewListToSync != null)
            {
                // The collection's own Cleanup runs before the field is dropped.
                _crewListToSync.Cleanup();
                _crewListToSync = null;
            }

            // Nulling the field makes ImportCommand build a new command if it is read again.
            _importCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
