/*
 * Drives an admin work-and-rest report screen. It takes a vessel id from the refresh parameter and
 * loads that vessel's departments and name. The user narrows the report by date range, department,
 * rank and crew member. Changing the dates, department or rank rebuilds the crew-list request and
 * refreshes the list. Each refresh adds a busy mark that CompleteProcess removes when the list
 * raises OnRefreshComplete. Printing validates the dates and needs a non-empty crew list. It then
 * fetches the report definition, fills its parameters from the current selections and exports a
 * PDF while showing a progress indicator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Unity;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Admin Report View Model
    /// </summary>
    public class AdminReportViewModel : BaseNavigationViewModel
    {
        #region Fields Declaration
        /// <summary>
        /// Exists only while an export runs: it is created just before the export and cleared by
        /// CleanupProgess when progress completes or in the finally block.
        /// </summary>
        private ProgressIndicator _progress;
        private string _vesselId;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private List<Lookup> _departmentList;
        private Lookup _selectedDepartment;
        private RankLookupControlViewModel _rankLookup;
        private bool _isRankLookupReadOnly;
        private OnboardCrewDetailCollectionViewModel _crewMemberList;
        private OnboardCrewMemberDetailViewModel _selectedCrewMember;
        private string _vesselName;
        private RelayCommand _printCommand;
        #endregion

        #region Property Declaration
        /// <summary>
        /// Gets or sets the progress indicator for report
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// Gets or sets the from date
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // Set returns true only on a real change. The crew list reloads only once both
                // dates are set, but the command state is refreshed after any change so Print
                // enables as soon as one filter exists.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    if (FromDate.HasValue && ToDate.HasValue) GetCrewMembers();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the to date
        /// </summary>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                // The chosen value is moved forward one month and back one day. A value on the
                // first of a month therefore becomes the last day of that month, while a value on
                // the 15th becomes the 14th of the next month. The adjustment applies on every
                // assignment, so the stored value never equals the value passed in.
                if (value.HasValue)
                {
                    // Modify date to be one day before next month's first day.
                    var tempDate = value.Value;
                    tempDate = tempDate.AddMonths(1);
                    value = tempDate.AddDays(-1);
                }

                // Change detection compares the adjusted value, not the raw one.
                if (Set(() => ToDate, ref _toDate, value))
                {
                    if (FromDate.HasValue && ToDate.HasValue) GetCrewMembers();
                    RaiseCommandChanges();
                }
            }
        }
        /// <summary>
        /// Gets or sets the department list
        /// </summary>
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        /// <summary>
        /// Gets or sets the selected department
        /// </summary>
        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            set
            {
                // A new department resets the rank filter to match it, then reloads the crew list
                // even when no dates are chosen yet.
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    if (SelectedDepartment != null)
                    {
                        if (RankLookup == null)
                        {
                            // The rank lookup is created on first use and given
                            // SelectedRankChanged as its callback, so a rank pick also reloads the
                            // crew list.
                            RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedRankChanged);
                        }
                        // The "All" entry added in GetCrewDepartment has a null Identifier and
                        // takes the else branch: the lookup loses its department id, but the
                        // current rank selection is kept.
                        if (!string.IsNullOrWhiteSpace(SelectedDepartment.Identifier))
                        {
                            RankLookup.DepartmentId = SelectedDepartment.Identifier;
                            RankLookup.SelectedItem = null;
                        }
                        else
                        {
                            RankLookup.DepartmentId = null;
                        }
                        IsRankLookupReadOnly = false;
                    }
                    else if (SelectedDepartment == null)
                    {
                        // With no department the rank lookup is locked and its selection cleared,
                        // so no stale rank leaks into the request or the report.
                        IsRankLookupReadOnly = true;
                        if (RankLookup != null)
                        {
                            RankLookup.SelectedItem = null;
                        }
                    }
                    // With dates unset, GetCrewMembers falls back to the current time for both
                    // ends of the request.
                    GetCrewMembers();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the rank lookup
        /// </summary>
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }

        /// <summary>
        /// Gets or sets the flag to enable disable rank lookup control
        /// </summary>
        public bool IsRankLookupReadOnly
        {
            get { return _isRankLookupReadOnly; }
            set { Set(() => IsRankLookupReadOnly, ref _isRankLookupReadOnly, value); }
        }

        /// <summary>
        /// Gets or sets the crew members list
        /// </summary>
        public OnboardCrewDetailCollectionViewModel CrewMemberList
        {
            get { return _crewMemberList; }
            set { Set(() => CrewMemberList, ref _crewMemberList, value); }
        }

        /// <summary>
        /// Gets or sets the selected crew member
        /// </summary>
        public OnboardCrewMemberDetailViewModel SelectedCrewMember
        {
            get { return _selectedCrewMember; }
            set
            {
                if (Set(() => SelectedCrewMember, ref _selectedCrewMember, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets the vessel name
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// Gets the print command
        /// </summary>
        public RelayCommand PrintCommand
        {
            get
            {
                // Created lazily. CanPrintAdminReport is re-evaluated whenever RaiseCommandChanges
                // calls RaiseCanExecuteChanged.
                return _printCommand ?? (_printCommand = new RelayCommand(PrintAdminReport, CanPrintAdminReport));
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public AdminReportViewModel() : base("Admin Report", "Admin Report")
        {
            // The rank lookup stays locked until a department is selected or loaded.
            IsRankLookupReadOnly = true;

            CreateValidations();

            #region Design Time initialisation
            // Sample data for the designer only. The date and department setters run their usual
            // side effects here, so the crew list and rank lookup they create are replaced by the
            // later assignments. ToDate is also shifted by its setter.
            if (IsInDesignMode)
            {
                VesselName = "Afrodite";
                FromDate = DateTime.Today;
                ToDate = DateTime.Today.AddYears(1);
                DepartmentList = new List<Lookup> { new Lookup { Description = "House Keeping" } };
                SelectedDepartment = DepartmentList.FirstOrDefault();
                CrewMemberList = new OnboardCrewDetailCollectionViewModel(NavigationContext.DesignContext());
                CrewMemberList.Add(new OnboardCrewMemberDetailViewModel(new OnboardCrewMemberDetail() { FirstName = "Alex", LastName = "Sample" }, NavigationContext.DesignContext()));
                SelectedCrewMember = CrewMemberList.FirstOrDefault();
                RankLookup = new RankLookupControlViewModel(NavigationContext.DesignContext());
                RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse { RankDescription = "Chief Engineer" });
            }
            #endregion
        }
        #endregion

        #region Methods
        /// <summary>
        /// Refreshes asynchronous
        /// </summary>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a dictionary keeps the earlier vessel id. A dictionary
            // without a "VesselId" key makes the indexer throw KeyNotFoundException.
            var refreshParameter = parameter as Dictionary<string, object>;
            if (refreshParameter != null)
            {
                // Capture the vessel id
                _vesselId = refreshParameter["VesselId"] as string;
            }
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // Loading runs only for a known vessel. Otherwise the screen keeps whatever it
                // showed before.
                AddIsBusy();

                // Refresh and print both use this release-then-create pair on the view model's
                // current cancellation token.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();

                // Departments and vessel name load concurrently. Each swallows its own
                // OperationCanceledException, so a cancelled load still reaches RemoveIsBusy.
                await Task.WhenAll(GetCrewDepartment(token), GetVesselName(token));

                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Raise Observable Changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Re-evaluates the print command's can-execute state before the base class raises its
            // own command changes.
            if (PrintCommand != null)
            {
                PrintCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Initialise data
        /// </summary>
        protected override void Initialise()
        {
            // Subscribing here ensures every Refresh started by GetCrewMembers ends with
            // CompleteProcess, which balances the AddIsBusy made before it.
            DepartmentList = new List<Lookup>();
            CrewMemberList = new OnboardCrewDetailCollectionViewModel(NavigationContext);
            CrewMemberList.OnRefreshComplete += CompleteProcess;
        }

        /// <summary>
        /// Handles the rank change event
        /// </summary>
        /// <param name="selectedRank">The rank</param>
        private void SelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedRank)
        {
            // The callback argument is ignored, because GetCrewMembers reads the rank from
            // RankLookup.SelectedItem itself.
            GetCrewMembers();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Method to validate nad setting the command for print admin report
        /// </summary>
        /// <returns></returns>
        private bool CanPrintAdminReport()
        {
            // Any single filter enables printing. Missing dates are not checked here but by
            // Validate when printing, so with only a department chosen the button is enabled and
            // the date rules report the gap.
            return FromDate != null || ToDate != null || SelectedDepartment != null || RankLookup?.SelectedItem != null || SelectedCrewMember != null;
        }

        /// <summary>
        /// Creates the print admin report
        /// </summary>
        private void PrintAdminReport()
        {
            // Both dates must pass the rules from CreateValidations. This is also what makes
            // FromDate.Value below non-null.
            if (this.Validate())
            {
                if (CrewMemberList == null || !CrewMemberList.Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Exclamation, "No crew member found against given parameters.");
                    return;
                }

                if (CrewMemberList != null && CrewMemberList.Any())
                {
#pragma warning disable 4014
                    PrintAdminReportAsync();
#pragma warning restore 4014
                }

            }
        }

        /// <summary>
        /// Creates report for Print Admin
        /// </summary>
        /// <returns></returns>
        private async Task PrintAdminReportAsync()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            try
            {
                // Looks up the stored report definition by the AdminReport key. A null result
                // means no definition exists and leads to the alert below.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.AdminReport.GetKeyValue(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;

                    // Names are matched by substring and every check is independent, so a name
                    // containing several tokens keeps the value of the last match in this order.
                    // Each value is wrapped in a single-item list, and an unset filter is passed
                    // as a list holding null.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sWKT_ID"))
                        {
                            // The @sWKT_ID parameter is always sent as null.
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        if (reportParameter.ParameterName.Contains("@START_DATE"))
                        {
                            reportParameter.ValueToSet = new List<object> { FromDate.Value };
                        }
                        if (reportParameter.ParameterName.Contains("@sWRK_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { SelectedCrewMember?.WrkId };
                        }
                        if (reportParameter.ParameterName.Contains("@VES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@sRNK_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { RankLookup?.SelectedItem?.Entity?.RankId };
                        }
                        if (reportParameter.ParameterName.Contains("@sDEP_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { SelectedDepartment?.Identifier };
                        }
                        if (reportParameter.ParameterName.Contains("@END_DATE"))
                        {
                            // Sent as the month-end value produced by the ToDate setter.
                            reportParameter.ValueToSet = new List<object> { ToDate };
                        }

                        // The display-name parameters use "All" when no department, rank or crew
                        // member is selected, matching the null ids sent for the same filters.
                        if (reportParameter.ParameterName.Contains("DepartmentName"))
                        {
                            reportParameter.ValueToSet = new List<object> { SelectedDepartment == null || SelectedDepartment.Description == "All" ? "All" : SelectedDepartment.Description };
                        }
                        if (reportParameter.ParameterName.Contains("VesselName"))
                        {
                            reportParameter.ValueToSet = new List<object> { VesselName };
                        }
                        if (reportParameter.ParameterName.Contains("RankName"))
                        {
                            reportParameter.ValueToSet = new List<object> { RankLookup?.SelectedItem != null && RankLookup.SelectedItem.Entity != null ? RankLookup.SelectedItem.Entity.RankDescription : "All" };
                        }
                        if (reportParameter.ParameterName.Contains("CrewName"))
                        {
                            // Only the first name of the selected crew member is shown.
                            reportParameter.ValueToSet = new List<object> { SelectedCrewMember != null ? SelectedCrewMember.FirstName : "All" };
                        }
                    }
                    // The indicator must exist before the export starts so the export can report
                    // into it.
                    CreateProgess();
                    var reportService = new VesselReportServices();

                    await reportService.ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Exclamation, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                // Runs on success, cancellation or failure, so the busy mark and the indicator are
                // always released. CleanupProgess may also have run from the completion event; its
                // null check makes the second call do nothing.
                RemoveIsBusy();
                // proper clean up
                CleanupProgess();
            }
        }        
        
        /// <summary>
        /// Creates the progess
        /// </summary>
        private void CreateProgess()
        {
            // An indicator that already exists is reused, so the completion handler is never
            // attached twice.
            if (Progress == null)
            {
                this.Progress = new ProgressIndicator();
                this.Progress.ProgressComplete += this.ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Handles the progress indicator's progress complete event
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="eventArgs">event arguments</param>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // The completion event ends the indicator's life as soon as the export reports done,
            // before the finally block runs.
            this.CleanupProgess();
        }

        /// <summary>
        /// Gets crew department
        /// </summary>
        /// <param name="token">The cancellation token</param>
        /// <returns></returns>
        private async Task GetCrewDepartment(CancellationToken token)
        {
            // Stays null on cancellation. A null or empty result leaves the department list and
            // rank lookup unchanged.
            List<Lookup> result = null;
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetOnboardDepartmentDetail(_vesselId, token);
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            if (result != null && result.Any())
            {
                // The "All" entry has a null Identifier. The default string ordering puts null
                // first, so after sorting "All" heads the list and becomes the default selection.
                result.Add(new Lookup { Description = "All", Identifier = null });
                DepartmentList = result.OrderBy(x => x.Identifier).ToList();
                // Assigning the field and raising the notification by hand skips the
                // SelectedDepartment setter. The initial load therefore triggers no crew-list
                // reload and no rank reset.
                _selectedDepartment = DepartmentList.FirstOrDefault();
                RaisePropertyChanged(() => SelectedDepartment);
                IsRankLookupReadOnly = false;
                // A fresh lookup replaces any earlier one. With "All" selected it receives a null
                // department id.
                RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedRankChanged);
                RankLookup.DepartmentId = _selectedDepartment.Identifier;
            }
        }

        /// <summary>
        /// Gets the vessel name to display the report.
        /// </summary>
        /// <param name="token">The cancellation token</param>
        private async Task GetVesselName(CancellationToken token)
        {
            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview vesselHeaderDetails = null;
            try
            {
                vesselHeaderDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(this._vesselId, token);
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            // On cancellation or a null result the previous vessel name stays.
            if (vesselHeaderDetails != null)
            {
                VesselName = vesselHeaderDetails.Name;
            }
        }

        /// <summary>
        /// Gets the crew members
        /// </summary>
        private void GetCrewMembers()
        {
            // Lazy creation repeats the subscription from Initialise, so the busy pairing still
            // holds for a list made here.
            if (CrewMemberList == null)
            {
                this.CrewMemberList = new OnboardCrewDetailCollectionViewModel(NavigationContext);
                this.CrewMemberList.OnRefreshComplete += CompleteProcess;
            }
            // Old rows are removed before the new request, so the list never mixes results from
            // two filter sets.
            if (CrewMemberList != null && CrewMemberList.Any()) CrewMemberList.Clear();
            // Unset filters are sent as null ids. Unset dates fall back to the current time.
            CrewMemberList.RequestParameter = new CrewWorkHistoryResquest
            {
                DepId = SelectedDepartment?.Identifier,
                FromDate = FromDate ?? DateTime.Now,
                ToDate= ToDate ?? DateTime.Now,
                VesId = _vesselId,
                RnkId = (this.RankLookup?.SelectedItem)?.Entity?.RankId,
            };
            // Each call adds one busy mark, which CompleteProcess removes when the list raises
            // OnRefreshComplete.
            AddIsBusy();
            CrewMemberList.Refresh();
        }

        /// <summary>
        /// Removes the busy indicator once complete.
        /// </summary>
        private void CompleteProcess()
        {
            RemoveIsBusy();
        }

        /// <summary>
        /// Creates the validations.
        /// </summary>
        private void CreateValidations()
        {
            // An empty string means valid. Lifted comparisons with a null operand are false, so
            // with FromDate set and ToDate null the FromDate rule passes and only the ToDate rule
            // reports "To-date cannot be blank."
            AddPropertyValidation(() => FromDate, () => FromDate != null
                  ? (FromDate > ToDate ? "From-date cannot be greater than to-date." : string.Empty)
                  : "From-date cannot be blank.");

            AddPropertyValidation(() => ToDate, () => ToDate != null
                ? (ToDate < FromDate ? "To-date cannot be less than from-date." : string.Empty)
                : "To-date cannot be blank.");
        }

        /// <summary>
        /// Releases and disposes the progress indicator.
        /// </summary>
        private void CleanupProgess()
        {
            // The handler is detached before the reference is dropped, so a later completion event
            // from this indicator cannot reach the view model. The null check makes repeated calls
            // harmless.
            if (this.Progress != null)
            {
                this.Progress.ProgressComplete -= this.ProgressIndicatorOnProgressComplete;
                this.Progress = null;
            }
        }

        /// <summary>
        /// Cleans up.
        /// </summary>
        public override void Cleanup()
        {
            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }

            if (RankLookup != null)
            {
                RankLookup.Cleanup();
                RankLookup = null;
            }

            if (CrewMemberList != null)
            {
                // The crew list is unsubscribed before its own cleanup, so its refresh-complete
                // event no longer calls CompleteProcess.
                CrewMemberList.OnRefreshComplete -= CompleteProcess;
                CrewMemberList.Cleanup();
                CrewMemberList = null;
            }

            if (SelectedCrewMember != null)
            {
                SelectedCrewMember.Cleanup();
                SelectedCrewMember = null;
            }

            // Assigned through the property, so the setter's change handling runs after the rank
            // lookup and crew list have been released above.
            SelectedDepartment = null;

            // Clearing the backing field makes the PrintCommand getter build a new command if it
            // is read again.
            _printCommand = null;
            CleanupProgess();
            base.Cleanup();
        }
        #endregion
    }
}
