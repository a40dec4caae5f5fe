/*
 * Backs a screen that builds the crew monthly work-and-rest report for one vessel and exports it,
 * as Excel unless the protected constructor turns that off. RefreshAsync takes the vessel id from
 * its parameter dictionary and loads departments, the vessel name and the crew-team setting
 * concurrently. The user's choices of period, department, rank and team then drive PrintCommand.
 * PrintReportAsync fetches the stored report definition, fills its parameters from that state and
 * hands it to the vessel report service with a progress indicator. A team selection arrives as a
 * messenger message keyed by this view model's ID, the same ID given to the hierarchy dialog as
 * its parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public class CrewMonthlySummaryExcelViewModel : BaseNavigationViewModel
    {
        #region Data Members
        private VesselCrewTeamHierarchyResponse _selectedTeam = null;
        /// <summary>
        /// Set from the vessel's ManageCrew attribute; the report treats the team structure as
        /// applied only when this is true and a team is selected.
        /// </summary>
        private bool _isTeamStructureApplicable = false;
        private ProgressIndicator _progress;
        private DateTime? _period;
        private List<Lookup> _departmentList;
        private Lookup _selectedDepartment;
        private RankLookupControlViewModel _rankLookup;
        private BaseScrollItem<SearchCrewRankResponse> _selectedRank;
        private bool _isRankLookupReadOnly = false;
        /// <summary>
        /// Readonly, so only the protected constructor can switch it to false.
        /// </summary>
        private readonly bool _exportToExcel = true;
        private string _vesselName;
        /// <summary>
        /// Stays null until RefreshAsync receives a dictionary that carries a VesselId.
        /// </summary>
        private string _vesselId = null;
        private RelayCommand _openTeamHierarchyCommand;
        private RelayCommand _removeCommand;
        private RelayCommand _printCommand;
        #endregion

        #region Properties
        /// <summary>
        /// Set by SetSelectedTeam from the messenger and cleared by RemoveTeam; each change
        /// re-evaluates PrintCommand.
        /// </summary>
        public VesselCrewTeamHierarchyResponse SelectedTeam
        {
            get {  return _selectedTeam; }
            set
            {
                if (Set(() => SelectedTeam, ref _selectedTeam, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsTeamStructureApplicable
        {
            get { return _isTeamStructureApplicable; }
            set { Set(() => IsTeamStructureApplicable, ref _isTeamStructureApplicable, value); }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }
        /// <summary>
        /// The start of the reported range. Only a changed, non-null value reloads crew members,
        /// and that task is started without being awaited, so the setter returns at once.
        /// </summary>
        public DateTime? Period
        {
            get { return _period; }
            set
            {
                if (Set(() => Period, ref _period, value))
                {
                    if (Period.HasValue)
                    {
                        var crewMembersTask = GetCrewMembers();
                    }
                    RaiseCommandChanges();
                }
            }
        }

        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        /// <summary>
        /// A department with an identifier gets a new rank lookup scoped to it. The All entry,
        /// whose identifier is null, gets one with an empty department id. In both cases the
        /// previous rank is cleared, because it may not belong to the new department, and the
        /// lookup becomes editable. Clearing the department locks the rank lookup instead.
        /// </summary>
        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            set
            {
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    if (SelectedDepartment != null)
                    {
                        if (!string.IsNullOrWhiteSpace(SelectedDepartment.Identifier))
                        {
                            RankLookup = new RankLookupControlViewModel(NavigationContext, null);
                            RankLookup.DepartmentId = SelectedDepartment.Identifier;
                            SelectedRank = null;
                        }
                        else
                        {
                            RankLookup = new RankLookupControlViewModel(NavigationContext, null);
                            RankLookup.DepartmentId = string.Empty;
                            SelectedRank = null;
                        }
                        IsRankLookupReadOnly = false;
                        var crewMembersTask = GetCrewMembers();
                        RaiseCommandChanges();
                    }
                    else if (SelectedDepartment == null)
                    {
                        IsRankLookupReadOnly = true;
                        SelectedRank = null;
                        var crewMembersChangeTask = GetCrewMembers();
                    }
                }
            }
        }

        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }

        public BaseScrollItem<SearchCrewRankResponse> SelectedRank
        {
            get { return _selectedRank; }
            set
            {
                if (Set(() => SelectedRank, ref _selectedRank, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsRankLookupReadOnly
        {
            get { return _isRankLookupReadOnly; }
            set { Set(() => IsRankLookupReadOnly, ref _isRankLookupReadOnly, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public RelayCommand OpenTeamHierarchyCommand
        {
            get
            {
                return _openTeamHierarchyCommand ?? (_openTeamHierarchyCommand = new RelayCommand(OpenTeamHierarchy));
            }
        }

        public RelayCommand RemoveCommand
        {
            get
            {
                return _removeCommand ?? (_removeCommand = new RelayCommand(RemoveTeam));
            }
        }

        public RelayCommand PrintCommand
        {
            get
            {
                // Enabled by CanPrintReport; PrintReport still runs the property validations
                // before it does anything.
                return _printCommand ?? (_printCommand = new RelayCommand(PrintReport, CanPrintReport));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Registers for team messages first, so a selection published under this ID is received.
        /// The rank lookup starts read-only until a department is picked.
        /// </summary>
        public CrewMonthlySummaryExcelViewModel()
            : base("Crew Monthly Summary", "Crew Monthly Summary", null)
        {
            Messenger.Default.Register<VesselCrewTeamHierarchyResponse>(this, ID, SetSelectedTeam);
            IsRankLookupReadOnly = true;

            CreateValidations();

            #region Design Time
            // Sample values for the designer only; at runtime none of these are set here.
            if (IsInDesignMode)
            {
                VesselName = "Afrodite";
                Period = DateTime.Today;
                DepartmentList = new List<Lookup>() {
                    new Lookup() { Description = "House Keeping"}
                    };
                SelectedDepartment = DepartmentList.FirstOrDefault();
                RankLookup = new RankLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null);
                SelectedRank = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse() { RankDescription = "Chief Engineer" });
            }
            #endregion
        }

        /// <summary>
        /// The same screen for the printable summary: with exportToExcel false the report keeps its
        /// stored format.
        /// </summary>
        protected CrewMonthlySummaryExcelViewModel(bool exportToExcel)
            : this()
        {
            _exportToExcel = exportToExcel;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// A supplied parameter must be a dictionary containing the VesselId key, because the
        /// indexer is used. Any other parameter keeps the vessel id stored earlier. Without a
        /// vessel id nothing loads. The three loads share one token, and the busy counter is added
        /// once around them.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            var refreshParameter = parameter as Dictionary<string, object>;

            if (refreshParameter != null)
            {
                _vesselId = refreshParameter["VesselId"] as string;
            }
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                await Task.WhenAll(GetCrewDepartment(token), GetVesselName(token), GetConfigurationDetails(token));
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Refreshes PrintCommand so its enabled state follows Period and SelectedDepartment, then
        /// lets the base class refresh its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (PrintCommand != null)
            {
                PrintCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Resets the flag to false first, so a cancelled call, an empty result or a vessel without
        /// the attribute leaves the team structure off. Only ManageCrew is requested. The flag
        /// becomes true only when that entry exists and its ValueBit holds true; a null ValueBit
        /// counts as false.
        /// </summary>
        private async Task GetConfigurationDetails(CancellationToken token)
        {
            IsTeamStructureApplicable = false;
            List<VesselSpecificAttribute> result = null;
            List<VesselSpecificAttributeType> request = new List<VesselSpecificAttributeType>();
            request.Add(VesselSpecificAttributeType.ManageCrew);
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && request != null)
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = _vesselId,
                        AttributeType = request
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation leaves the flag false, and the finally block still balances the
                // busy counter.
                return;
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                if (result.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.ManageCrew.GetKeyValue()))
                {
                    VesselSpecificAttribute manageCrew = result.Where(x => x.VlkIdLookupCode == VesselSpecificAttributeType.ManageCrew.GetKeyValue()).FirstOrDefault();
                    IsTeamStructureApplicable = manageCrew != null ? manageCrew.ValueBit.HasValue ? manageCrew.ValueBit.Value : false : false;
                }
            }
        }

        /// <summary>
        /// Receives the team published under this view model's ID. A null message clears the
        /// selection, the same as RemoveTeam.
        /// </summary>
        private void SetSelectedTeam(VesselCrewTeamHierarchyResponse team)
        {
            if(team != null)
            {
                SelectedTeam = team;
            }
            else
            {
                SelectedTeam = null;
            }
        }

        /// <summary>
        /// Enables the command when either a period or a department is present. Validate in
        /// PrintReport is what requires both.
        /// </summary>
        private bool CanPrintReport()
        {
            return Period.HasValue || SelectedDepartment != null;
        }

        /// <summary>
        /// Starts the export without awaiting it. Nothing happens while validation reports a blank
        /// period or department.
        /// </summary>
        private void PrintReport()
        {
            if (Validate())
            {
                var printTask = PrintReportAsync();
            }
        }
        /// <summary>
        /// FromDate is Period itself and ToDate is one day before the same day of the next month.
        /// For example, the 1st of a 30-day month ends on the 30th, and the 15th ends on the 14th
        /// of the next month. Period.Value relies on validation having passed.
        /// </summary>
        private async Task PrintReportAsync()
        {
            DateTime FromDate = Period.Value;
            DateTime ToDate = Period.Value.AddMonths(1).AddDays(-1);
            AddIsBusy();
            // Replaces the base class's current token, which RefreshAsync and GetCrewMembers also
            // replace, so these runs all use the same token slot.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.CrewMonthlyReport.GetKeyValue(), token);
                if (reportRequest != null)
                {
                    // For the Excel summary the format is forced to Excel whatever the stored format is.
                    if (_exportToExcel)
                    {
                        reportRequest.ReportFormat = ReportExportTypes.Excel;
                    }
                    // Names are matched by substring, not by exact name, and every check runs for
                    // each parameter. A name containing several markers therefore receives each
                    // matching value in turn, and the last one wins. Each value is wrapped in a
                    // one-element list.
                    foreach (var item in reportRequest.ReportParameters)
                    {
                        if (item.ParameterName.Contains("@VES_ID"))
                        {
                            item.ValueToSet = new List<object> { _vesselId };
                        }
                        if (item.ParameterName.Contains("@START_DATE"))
                        {
                            item.ValueToSet = new List<object> { FromDate };
                        }
                        if (item.ParameterName.Contains("@END_DATE"))
                        {
                            item.ValueToSet = new List<object> { ToDate };
                        }
                        if (item.ParameterName.Contains("@DEP_ID"))
                        {
                            // Sends a null department both when none is selected and for the All
                            // entry. Trace for All: its Identifier is null, so IsNullOrEmpty is
                            // true, the condition is false and null is sent. Only a non-empty
                            // identifier is passed through.
                            item.ValueToSet = new List<object> { SelectedDepartment == null || !string.IsNullOrEmpty(SelectedDepartment.Identifier) ? (SelectedDepartment?.Identifier) : null };
                        }
                        if (item.ParameterName.Contains("@RNK_ID"))
                        {
                            item.ValueToSet = new List<object> { SelectedRank == null ? null : SelectedRank.Entity.RankId };
                        }
                        if (item.ParameterName.Contains("@IsCrewTeamStructureApplicable"))
                        {
                            // True only when a team is selected and the vessel uses the crew team
                            // structure.
                            item.ValueToSet = new List<object> { SelectedTeam != null && IsTeamStructureApplicable };
                        }
                        if (item.ParameterName.Contains("@IsParentNodeSelected"))
                        {
                            // A team counts as the parent node when it has no parent id and its
                            // name equals the vessel name. This test depends on GetVesselName
                            // having loaded the name.
                            item.ValueToSet = new List<object> { SelectedTeam != null ? SelectedTeam.ParentCthId == null && SelectedTeam.TeamName == VesselName : false };
                        }
                        if (item.ParameterName.Contains("@IsShowSelectedTeam"))
                        {
                            item.ValueToSet = new List<object> { false };
                        }
                        if (item.ParameterName.Contains("@IsShowUnassignedCrew"))
                        {
                            // The unassigned bucket is recognised by the literal CthId
                            // "Unassigned".
                            item.ValueToSet = new List<object> { SelectedTeam != null ? SelectedTeam.CthId == "Unassigned" : false };
                        }
                        if (item.ParameterName.Contains("@CrewTeam"))
                        {
                            item.ValueToSet = new List<object> { SelectedTeam != null ? SelectedTeam.CthId : null };
                        }
                        if (item.ParameterName.Contains("VesselName"))
                        {
                            item.ValueToSet = new List<object> { VesselName };
                        }
                    }
                    // The indicator is created just before the export. It is removed either by its
                    // ProgressComplete event or by the finally block, whichever runs first; the
                    // second call finds Progress null and does nothing.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // A missing report definition shows a message instead of exporting.
                    VMService.DialogService.AlertOnUI(MessageType.Information, "No details found.");
                }
        }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Keeps an existing indicator, so the completion handler is subscribed at most once per
        /// indicator.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Passes this view model's ID as ParentId, the same token the constructor registered with
        /// the messenger, together with the current vessel id.
        /// </summary>
        private void OpenTeamHierarchy()
        {
            CommonViewNavigationParameter parameter = new CommonViewNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = ID,
            };
            VMService.ModuleNavigationService.Common.NavigateCrewTeamHierarchyDialog(NavigationContext, parameter);
        }

        private void RemoveTeam()
        {
            SelectedTeam = null;
        }

        /// <summary>
        /// Asks only for departments used in marine. When some come back, the list is rebuilt with
        /// an All entry (null identifier) first. That entry is selected by writing the backing
        /// field and raising the change by hand, which skips the setter's rank-lookup rebuild and
        /// crew reload. An empty or cancelled result leaves the previous list and selection
        /// untouched.
        /// </summary>
        private async Task GetCrewDepartment(CancellationToken token)
        {
            List<Lookup> result = null;
            try
            {
                DepartmentFilter request = new DepartmentFilter() { IsUsedInMarine = true };
                result = await VMService.DataService.SSSharedAPI.GetDepartmentList(request, false, token);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            if (result != null && result.Any())
            {
                DepartmentList = new List<Lookup>();
                DepartmentList.Add(new Lookup() { Description = "All", Identifier = null });
                DepartmentList.AddRange(result);
                _selectedDepartment = DepartmentList.FirstOrDefault();
                RaisePropertyChanged(() => SelectedDepartment);
            }
        }

        /// <summary>
        /// VesselName feeds the report's VesselName parameter and the parent-node test. A cancelled
        /// or empty lookup therefore leaves both using the previous name.
        /// </summary>
        private async Task GetVesselName(CancellationToken token)
        {
            VesselPreview vesselHeaderDetails = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselHeaderDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }
            if (vesselHeaderDetails != null)
                VesselName = vesselHeaderDetails.Name;
        }

        /// <summary>
        /// Builds the work history request from the current filters and calls the onboard crew
        /// service. Period must hold a value, because FromDate and ToDate read Period.Value.
        /// Department and rank fall back to empty strings and the team id to null. The rank comes
        /// from RankLookup.SelectedItem, not from SelectedRank.
        /// </summary>
        private async Task GetCrewMembers()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            CrewWorkHistoryResquest requestParameter = new CrewWorkHistoryResquest()
            {
                DepId = SelectedDepartment != null ? SelectedDepartment.Identifier : string.Empty,
                FromDate = Period.Value,
                ToDate = Period.Value.AddMonths(1).AddDays(-1),
                RnkId = RankLookup != null && RankLookup.SelectedItem != null ? RankLookup.SelectedItem.Entity.RankId : string.Empty,
                VesId = _vesselId,
                CthId = SelectedTeam != null ? SelectedTeam.CthId : null,
                IsCrewTeamStructureApplicable = IsTeamStructureApplicable,
                IsParentNodeSelected = SelectedTeam != null ? SelectedTeam.ParentCthId == null && SelectedTeam.TeamName == VesselName : false,
                IsShowUnassignedCrew = SelectedTeam != null ? SelectedTeam.CthId == "Unassigned" : false,
                IsShowSelectedTeam = false
            };
            AddIsBusy();
            try
            {
                List<OnboardCrewMemberDetail> result = await VMService.DataService.VesselServiceCoreAPI.GetOnboardCrewMemberDetail(requestParameter, token);

            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// An empty string means the property is valid. These two rules are what Validate checks in
        /// PrintReport.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => Period, () => !Period.HasValue ? "Period cannot be blank." : string.Empty);
            AddPropertyValidation(() => SelectedDepartment, () => SelectedDepartment == null ? "Department cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Detaches the handler before dropping the reference, so the indicator no longer calls
        /// back into this view model. The null check makes repeated calls harmless.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {

                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;

            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Unregisters with the same ID token used in the constructor. Setting SelectedDepartment
        /// to null runs the setter's null branch, which locks the rank lookup and starts a crew
        /// reload. The cached commands are dropped, so the getters would build new ones if they
        /// were read again.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<VesselCrewTeamHierarchyResponse>(this, ID, SetSelectedTeam);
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
            if (SelectedRank != null)
            {
                SelectedRank.Cleanup();
                SelectedRank = null;
            }
            SelectedDepartment = null;
            _printCommand = null;
            _removeCommand = null;
            _openTeamHierarchyCommand = null;
            CleanupProgess();
            base.Cleanup();
        }
        #endregion
    }
}
