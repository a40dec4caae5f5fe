/*
 * Drives a screen that prints a monthly crew work or rest report for one vessel. RefreshAsync
 * takes the vessel id and a rest/work flag from its navigation parameter, then loads the vessel's
 * onboard departments and its name in parallel under one cancellation token. Changing the period,
 * department or rank rebuilds the crew request and refreshes CrewMemberList, and each refresh
 * holds a busy mark that CompleteProcess releases when it ends. PrintCommand checks the period and
 * that crew members were found, fills the report definition's parameters from the current filters
 * and exports it as PDF with a progress indicator. Cleanup detaches handlers and releases the
 * child view models.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using Services = EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public class AdminCrewILOReportViewModel : BaseNavigationViewModel
    {
        #region "Declaration"
        /// <summary>
        /// Stays null until RefreshAsync receives a parameter dictionary; every crew request and
        /// report parameter uses it as the vessel filter.
        /// </summary>
        private string _vesselId = null;
        /// <summary>
        /// Chooses between the rest and work variants in three places: the title, the exported file
        /// name and the WorkORRest report parameter.
        /// </summary>
        private bool _isCrewILORest = false;
        /// <summary>
        /// Exists only while an export runs; CreateProgess makes it and CleanupProgess clears it.
        /// </summary>
        private ProgressIndicator _progress;
        private DateTime? _period;
        private List<Lookup> _departmentList;
        private Lookup _selectedDepartment;
        private RankLookupControlViewModel _rankLookup;
        private bool _isRankLookupReadOnly;
        private OnboardCrewDetailCollectionViewModel _crewMemberList;
        private OnboardCrewMemberDetailViewModel _selectedCrewMember;
        private string _vesselName;
        #endregion

        #region "Properties"
        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }
        public DateTime? Period
        {
            get
            {
                return _period;
            }
            set
            {
                // Set returns false when the value is unchanged, so reassigning the same period
                // neither reloads crew nor re-evaluates commands.
                if (Set(() => Period, ref _period, value))
                {
                    // Clearing the period skips the reload but still refreshes command state, so
                    // the print button reflects the empty period.
                    if (Period.HasValue)
                    {
                        GetCrewMembers();
                    }
                    RaiseCommandChanges();
                }
            }
        }
        public List<Lookup> DepartmentList
        {
            get
            {
                return _departmentList;
            }
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }
        public Lookup SelectedDepartment
        {
            get
            {
                return _selectedDepartment;
            }
            set
            {
                // Rank filtering depends on the department, so a department change recreates or
                // retargets RankLookup before the crew list is reloaded.
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    if (SelectedDepartment != null)
                    {
                        // RankLookup is built lazily here when a department is picked before
                        // GetCrewDepartment has created one.
                        if (RankLookup == null)
                        {
                            RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedRankChanged);
                        }
                        // A concrete department resets the chosen rank, because a rank from
                        // another department would not fit; the "All" entry (null Identifier) only
                        // widens the rank search and keeps the current rank.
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
                    else
                    {
                        // With no department the rank lookup is locked and emptied; this branch
                        // reads RankLookup, so it relies on a lookup already existing.
                        if (SelectedDepartment == null)
                        {
                            IsRankLookupReadOnly = true;
                            RankLookup.SelectedItem = null;
                        }
                    }
                    // Reloads with the new department and whatever rank is still selected.
                    GetCrewMembers();
                    RaiseCommandChanges();
                }
            }
        }
        public RankLookupControlViewModel RankLookup
        {
            get
            {
                return _rankLookup;
            }
            set
            {
                Set(() => RankLookup, ref _rankLookup, value);
            }
        }
        public bool IsRankLookupReadOnly
        {
            get
            {
                return _isRankLookupReadOnly;
            }
            set
            {
                Set(() => IsRankLookupReadOnly, ref _isRankLookupReadOnly, value);
            }
        }
        public OnboardCrewDetailCollectionViewModel CrewMemberList
        {
            get
            {
                return _crewMemberList;
            }
            set
            {
                Set(() => CrewMemberList, ref _crewMemberList, value);
            }
        }
        public OnboardCrewMemberDetailViewModel SelectedCrewMember
        {
            get
            {
                return _selectedCrewMember;
            }
            set
            {
                if (Set(() => SelectedCrewMember, ref _selectedCrewMember, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }
        /// <summary>
        /// Built on first access of PrintCommand and reset to null by Cleanup, so a later access
        /// after Cleanup builds a new command.
        /// </summary>
        RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ??
                    (_printCommand = new RelayCommand(PrintReport, CanPrintReport));
            }
        }
        #endregion

        #region "Constructor"
        /// <summary>
        /// The base is given empty strings, and the rank lookup starts read-only until departments
        /// are loaded or one is chosen.
        /// </summary>
        public AdminCrewILOReportViewModel()
            : base(string.Empty, string.Empty)
        {
            IsRankLookupReadOnly = true;
            CreateValidations();
            // Design mode fills the bindable properties with sample values so the layout can be
            // previewed without a vessel.
            if (IsInDesignMode)
            {
                VesselName = "Ocean Star";
                Period = DateTime.Today;
                DepartmentList = new List<Lookup>
                {
                    new Lookup
                    {
                       Description="House Keeping"
                    }
                };
                SelectedDepartment = DepartmentList.FirstOrDefault();
                CrewMemberList = new OnboardCrewDetailCollectionViewModel(Services.Default.NavigationContext.DesignContext());
                CrewMemberList.Add(new OnboardCrewMemberDetailViewModel(new OnboardCrewMemberDetail { FirstName = "Sam", LastName = "Sample" }, Services.Default.NavigationContext.DesignContext()));
                SelectedCrewMember = CrewMemberList.FirstOrDefault();
                RankLookup = new RankLookupControlViewModel(Services.Default.NavigationContext.DesignContext(), null);
                RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse { RankDescription = "Chief Engineer" });
            }
        }
        #endregion

        #region "Events"

        #region "Loaded Events"

        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type leaves the stored vessel id and rest flag as they were, so
            // a plain refresh reuses the previous vessel.
            var refreshParameter = parameter as Dictionary<string, object>;
            if (refreshParameter != null)
            {
                // The dictionary indexer is used directly, so both keys must be present or a
                // KeyNotFoundException is thrown.
                _vesselId = refreshParameter["VesselId"] as string;
                _isCrewILORest = (bool)refreshParameter["IsCrewILORest"];
            }
            Title = _isCrewILORest ? "Crew ILO Rest" : "Crew ILO Work";
            // Without a vessel id nothing is loaded, but the title is still set from the flag.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                AddIsBusy();
                // Cancels any earlier load or export before starting a new one, so two responses
                // cannot race to fill the same lists.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // Both loads share the token; each swallows its own cancellation, so WhenAll
                // finishes and the busy mark is removed.
                await Task.WhenAll(GetCrewDepartment(token), GetVesselName(token));
                RemoveIsBusy();
            }
        }

        private async Task GetVesselName(CancellationToken token)
        {
            VesselPreview vesselHeaderDetails = null;
            try
            {
                // On cancellation the header stays null and VesselName keeps its previous value.
                vesselHeaderDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
            }
            catch (OperationCanceledException) { }
            if (vesselHeaderDetails != null)
            {
                VesselName = vesselHeaderDetails.Name;
            }
        }

        /// <summary>
        /// Every filter setter calls this so the print button's CanExecute is re-evaluated after
        /// each change.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (PrintCommand != null)
            {
                PrintCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// The handler subscribed here pairs each AddIsBusy in GetCrewMembers with a RemoveIsBusy
        /// when the list finishes refreshing.
        /// </summary>
        protected override void Initialise()
        {
            DepartmentList = new List<Lookup>();
            CrewMemberList = new OnboardCrewDetailCollectionViewModel(NavigationContext);
            CrewMemberList.OnRefreshComplete += CompleteProcess;
        }

        /// <summary>
        /// Callback passed to RankLookup; any rank change, including a reset to null, reloads the
        /// crew list with the new rank filter.
        /// </summary>
        private void SelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> SelectedRank)
        {
            GetCrewMembers();
            RaiseCommandChanges();
        }

        #endregion

        #region "Command"
        /// <summary>
        /// Enables printing once any single filter is set; the period itself is enforced later by
        /// Validate in PrintReport.
        /// </summary>
        private bool CanPrintReport()
        {
            return Period.HasValue
                || SelectedDepartment != null
                || (RankLookup != null && RankLookup.SelectedItem != null)
                || SelectedCrewMember != null;
        }

        /// <summary>
        /// Validate runs the period rule from CreateValidations; with no period the export is never
        /// started.
        /// </summary>
        private void PrintReport()
        {
            if (Validate())
            {
                // An empty crew list means the current filters match nobody, so the user is told
                // instead of an empty report being exported.
                if (CrewMemberList == null || !CrewMemberList.Any() || CrewMemberList == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No crew member found against given parameters.");
                }
                else
                {
                    if (CrewMemberList != null && CrewMemberList.Any())
                    {
                        // The task is not awaited; PrintReportAsync handles its own busy state,
                        // cancellation and progress cleanup.
                        var task = PrintReportAsync();
                    }
                }
            }
        }
        private async Task PrintReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // Replaces the token of any running load, so starting an export cancels a department
            // or vessel-name request still in flight.
            var token = CreateCurrentCancelationToken();
            try
            {
                // Fetches the stored definition of the crew ILO report by its key; its parameter
                // list decides which of the values below are used.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.AllCrewILOReport.GetKeyValue<ReportMaster>(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    reportRequest.FriendlyFileName = _isCrewILORest ? "Crew ILO Rest Report" : "Crew ILO Work Report";
                    // Parameters are matched by substring, so a name such as "@START_DATE_X" would
                    // also receive the value; names that match nothing are left untouched.
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@DEP_ID"))
                        {
                            // The "All" department and no department both send an empty string
                            // rather than null.
                            reportParameter.ValueToSet = new List<object> { SelectedDepartment == null || string.IsNullOrEmpty(SelectedDepartment.Identifier) ? string.Empty : SelectedDepartment.Identifier };

                        }
                        if (reportParameter.ParameterName.Contains("@WRK_ID"))
                        {
                            // With no crew member selected the report is sent null, so it is not
                            // narrowed to one person.
                            reportParameter.ValueToSet = new List<object> { SelectedCrewMember != null ? SelectedCrewMember.WrkId : null };
                        }
                        if (reportParameter.ParameterName.Contains("@RNK_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { RankLookup != null && RankLookup.SelectedItem != null && RankLookup.SelectedItem.Entity != null ? RankLookup.SelectedItem.Entity.RankId : null };

                        }
                        if (reportParameter.ParameterName.Contains("@START_DATE"))
                        {
                            reportParameter.ValueToSet = new List<object> { Period.Value };

                        }
                        if (reportParameter.ParameterName.Contains("@END_DATE"))
                        {
                            // The end is one month after the period minus a day: a period on day 1
                            // of a 31-day month gives day 31 of that month, and a period on day 15
                            // gives day 14 of the next month.
                            reportParameter.ValueToSet = new List<object> { Period.Value.AddMonths(1).AddDays(-1) };

                        }
                        // Unlike the others this name has no "@", so it matches any parameter
                        // containing the text.
                        if (reportParameter.ParameterName.Contains("WorkORRest"))
                        {
                            reportParameter.ValueToSet = new List<object> { _isCrewILORest ? "REST" : "WORK" };
                        }
                        // The team-structure options are always sent as off with no team, so the
                        // report is never filtered by crew team.
                        if (reportParameter.ParameterName.Contains("@IsCrewTeamStructureApplicable"))
                        {
                            reportParameter.ValueToSet = new List<object> { false };
                        }
                        if (reportParameter.ParameterName.Contains("@IsParentNodeSelected"))
                        {
                            reportParameter.ValueToSet = new List<object> { false };
                        }
                        if (reportParameter.ParameterName.Contains("@IsShowSelectedTeam"))
                        {
                            reportParameter.ValueToSet = new List<object> { false };
                        }
                        if (reportParameter.ParameterName.Contains("@IsShowUnassignedCrew"))
                        {
                            reportParameter.ValueToSet = new List<object> { false };
                        }
                        if (reportParameter.ParameterName.Contains("@CrewTeam"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                    }
                    // The progress object is created just before export so the export service can
                    // report into it and raise ProgressComplete.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }
        private void CreateProgess()
        {
            // Reuses an existing indicator so its completion handler is never attached twice.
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
        private async Task GetCrewDepartment(CancellationToken token)
        {

            // Starts as an empty list so a cancelled call leaves nothing to add.
            List<Lookup> result = new List<Lookup>();
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetOnboardDepartmentDetail(_vesselId, token);
            }
            catch (OperationCanceledException) { }
            if (result != null && result.Any())
            {
                // The "All" entry has a null Identifier, and OrderBy's default string ordering
                // puts null first, so it becomes the first item and the default selection.
                result.Add(new Lookup
                {
                    Description = "All",
                    Identifier = null,
                    LongDescription = "All"
                });
                DepartmentList.AddRange(result.OrderBy(x => x.Identifier));
                // The backing field is written directly so the SelectedDepartment setter does not
                // run a crew reload or a rank reset during the initial load; the change
                // notification is raised by hand instead.
                _selectedDepartment = DepartmentList.FirstOrDefault();
                RaisePropertyChanged(() => SelectedDepartment);
                IsRankLookupReadOnly = false;
                // A fresh rank lookup replaces any earlier one, and its DepartmentId is null
                // because "All" is selected.
                RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedRankChanged);
                RankLookup.DepartmentId = _selectedDepartment.Identifier;
            }
        }
        private void GetCrewMembers()
        {
            // Covers calls made before Initialise or after Cleanup, attaching the same completion
            // handler so the busy count stays balanced.
            if (CrewMemberList == null)
            {
                CrewMemberList = new OnboardCrewDetailCollectionViewModel(NavigationContext);
                CrewMemberList.OnRefreshComplete += CompleteProcess;
            }
            if (CrewMemberList != null && CrewMemberList.Any())
            {
                CrewMemberList.Clear();
            }
            // The request mirrors the report window: without a period it spans from now to one
            // month later minus a day, keeping the current time of day.
            CrewMemberList.RequestParameter = new CrewWorkHistoryResquest
            {
                DepId = SelectedDepartment != null ? SelectedDepartment.Identifier : null,
                FromDate = Period.HasValue ? Period.Value : DateTime.Now,
                ToDate = Period.HasValue ? Period.Value.AddMonths(1).AddDays(-1) : DateTime.Now.AddMonths(1).AddDays(-1),
                VesId = _vesselId,
                RnkId = RankLookup != null && RankLookup.SelectedItem != null && RankLookup.SelectedItem.Entity != null ? RankLookup.SelectedItem.Entity.RankId : null
            };
            // Marked busy before Refresh; CompleteProcess removes the mark when OnRefreshComplete
            // fires.
            AddIsBusy();
            CrewMemberList.Refresh();
        }
        private void CompleteProcess()
        {
            RemoveIsBusy();
        }
        private void CreateValidations()
        {
            // An empty message means the rule passes; any other text is the error shown for
            // Period.
            AddPropertyValidation(() => Period, () => !Period.HasValue ? "Period cannot be blank." : string.Empty);
        }
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // The handler is detached before the reference is dropped so the indicator no
                // longer calls back into this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        public override void Cleanup()
        {
            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }
            // Setting the department to null runs its setter, which still uses RankLookup and
            // CrewMemberList, so this must come before those are released.
            if (SelectedDepartment != null)
            {
                SelectedDepartment = null;
            }
            if (RankLookup != null)
            {
                RankLookup.CleanupItems();
                RankLookup.Clear();
                RankLookup.Cleanup();
                RankLookup = null;
            }
            if (CrewMemberList != null)
            {
                // The handler is removed before the list is cleaned up so a late refresh
                // completion cannot change this view model's busy state.
                CrewMemberList.OnRefreshComplete -= CompleteProcess;
                CrewMemberList.Cleanup();
                CrewMemberList = null;
            }
            if (SelectedCrewMember != null)
            {
                SelectedCrewMember.Cleanup();
                SelectedCrewMember = null;
            }
            // Dropping the cached command means any later PrintCommand access builds a new one.
            _printCommand = null;
            CleanupProgess();
            base.Cleanup();
        }
        #endregion

        #endregion
    }
}
