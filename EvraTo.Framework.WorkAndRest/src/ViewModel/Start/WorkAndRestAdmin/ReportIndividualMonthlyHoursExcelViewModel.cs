/*
 * Drives a screen that exports a vessel's monthly crew hours report to Excel, filtered by period,
 * department, rank, crew team and checked crew members. RefreshAsync takes the vessel id from its
 * navigation parameter and loads three things at the same time: the department list, the vessel
 * name and whether crew team structure applies. Each change of period, department, rank or team
 * rebuilds CrewMemberCollection through GetCrewMembers. Its completion callback wires row
 * selection to the selected-count display and releases the busy indicator. PrintCommand validates
 * the period, fills the report parameters from the same filters and the checked crew, and hands
 * the request to the vessel report export with a progress indicator.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.WorkAndRest;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public class ReportIndividualMonthlyHoursExcelViewModel : BaseNavigationViewModel
    {
        #region Class Members

        /// <summary>
        /// Vessel whose crew and report are shown. It is set only from the VesselId entry of the
        /// RefreshAsync parameter and is read by every data load and by the report parameters.
        /// </summary>
        private string _vesselId = null;

        private string _crewSelectionText;
        private VesselCrewTeamHierarchyResponse _selectedTeam;
        /// <summary>
        /// Set from the vessel attribute in GetConfigurationDetails. Team filters count as
        /// applicable only when this is true and a team is selected.
        /// </summary>
        private bool _isTeamStructureApplicable;
        private ProgressIndicator _progress;
        private DateTime? _period;
        private List<Lookup> _departmentList;
        private Lookup _selectedDepartment;
        private RankLookupControlViewModel _rankLookup;
        private bool _isRankLookupReadOnly;
        /// <summary>
        /// Replaced with a new instance on each crew reload rather than refreshed in place.
        /// </summary>
        private OnboardCrewDetailCollectionViewModel _crewMemberCollection;
        private OnboardCrewMemberDetailViewModel _selectedCrewMember;
        private string _vesselName;

        private RelayCommand _additionalColumnCheckUnchecked;
        private RelayCommand _openTeamHierarchyCommand;
        private RelayCommand _removeCommand;
        private RelayCommand _printCommand;

        #endregion Class Members

        #region Properties
        public string CrewSelectionText
        {
            get
            {
                return _crewSelectionText;
            }
            set
            {
                Set(() => CrewSelectionText, ref _crewSelectionText, value);
            }
        }
        public VesselCrewTeamHierarchyResponse SelectedTeam
        {
            get
            {
                return _selectedTeam;
            }
            set
            {
                // Only a real change re-evaluates PrintCommand and reloads the crew list, so
                // sending the same team twice does not start a second load.
                if (Set(() => SelectedTeam, ref _selectedTeam, value))
                {
                    RaiseCommandChanges();
                    GetCrewMembers();
                }
            }
        }
        public bool IsTeamStructureApplicable
        {
            get
            {
                return _isTeamStructureApplicable;
            }
            set
            {
                Set(() => IsTeamStructureApplicable, ref _isTeamStructureApplicable, value);
            }
        }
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
                // A null period skips the crew reload, but commands are still re-evaluated so
                // PrintCommand reflects the cleared value.
                if (Set(() => Period, ref _period, value))
                {
                    if (Period != null)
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
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    if (SelectedDepartment != null)
                    {
                        // If no department load has created the rank lookup yet, it is created
                        // here with SelectedRankChanged as its callback, so picking a rank reloads
                        // the crew.
                        if (RankLookup == null)
                        {
                            RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedRankChanged);
                        }
                        // A real department limits ranks to that department and drops any earlier
                        // rank pick. The All entry has no identifier, so ranks are unfiltered and
                        // the current rank pick stays.
                        if (!string.IsNullOrWhiteSpace(SelectedDepartment.Identifier))
                        {
                            RankLookup.DepartmentId = SelectedDepartment.Identifier;
                            RankLookup.SelectedItem = null;
                        }
                        else
                            RankLookup.DepartmentId = null;
                        IsRankLookupReadOnly = false;
                    }

                    else
                    {
                        // With no department, the rank picker is locked and its selection is
                        // cleared.
                        if (SelectedDepartment == null)
                        {
                            IsRankLookupReadOnly = true;
                            RankLookup.SelectedItem = null;
                        }
                    }

                    // Runs on every real change, null included, so the crew list follows the
                    // current filters.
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

        public OnboardCrewDetailCollectionViewModel CrewMemberCollection
        {
            get
            {
                return _crewMemberCollection;
            }
            set
            {
                Set(() => CrewMemberCollection, ref _crewMemberCollection, value);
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
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                // Bound command that recomputes the checked crew count and moves the current row
                // to the first member.
                return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedCount));
            }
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
                // Enabled state comes from CanPrintReport, so RaiseCommandChanges must run after
                // filter changes for the view to see the new state.
                return _printCommand ?? (_printCommand = new RelayCommand(PrintReport, CanPrintReport));
            }
        }
        #endregion Properties

        #region Constructors

        public ReportIndividualMonthlyHoursExcelViewModel() :
            base("Individual Monthly Hours", "Individual Monthly Hours", null)
        {
            // Team choices are received only when sent with this view model's ID as token.
            // OpenTeamHierarchy passes the same ID to the dialog as ParentId.
            Messenger.Default.Register<VesselCrewTeamHierarchyResponse>(this, ID, SetSelectedTeam);
            // The rank picker stays locked until the departments load or a department is picked.
            IsRankLookupReadOnly = true;
            CreateValidations();
            // Sample values for the designer only; at runtime all data comes from RefreshAsync.
            if (IsInDesignMode)
            {

                VesselName = "Afrodite";
                Period = DateTime.Today;
                DepartmentList = new List<Lookup>
                {
                    new Lookup
                    {
                        Description = "House Keeping",
                    },
                };
                SelectedDepartment = DepartmentList.FirstOrDefault();
                CrewMemberCollection = new OnboardCrewDetailCollectionViewModel(NavigationContext.DesignContext()) {       new OnboardCrewMemberDetailViewModel(new OnboardCrewMemberDetail { FirstName="Alex",LastName="Sample"},NavigationContext.DesignContext())
                };
                RankLookup = new RankLookupControlViewModel(NavigationContext.DesignContext(), null)
                {
                    SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse()
                    {
                        RankDescription = "Chief Engineer",
                    })
                };
            }
        }
        #endregion Constructors

        #region Overrides
        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a dictionary keeps the vessel id from an earlier refresh.
            Dictionary<string, object> refreshParameter = parameter as Dictionary<string, object>;
            if (refreshParameter != null)
                _vesselId = refreshParameter["VesselId"] as string;
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {

                // A fresh collection is hooked to CompleteProcess before the loads start, so the
                // count display resets against an empty list.
                CrewMemberCollection = new OnboardCrewDetailCollectionViewModel(NavigationContext);
                CrewMemberCollection.OnRefreshComplete += CompleteProcess;
                SetSelectedCount();
                AddIsBusy();
                // The shared token is replaced and all three loads use the new one. Each load
                // catches cancellation, so on cancellation WhenAll still finishes and the busy
                // count is released.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                await Task.WhenAll(
                GetCrewDepartment(token),
                GetVesselName(token),
                GetConfigurationDetails(token)
                 );
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// PrintCommand's enabled state depends on Period, department and rank, so it is re-queried
        /// whenever the base commands are.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (PrintCommand != null)
            {
                PrintCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion Overrides

        #region Methods

        private void OpenTeamHierarchy()
        {
            CommonViewNavigationParameter navigationParameter = new CommonViewNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID
            };
            // The dialog receives the vessel and this view model's ID. A team sent back on the
            // messenger with that ID reaches SetSelectedTeam.
            VMService.ModuleNavigationService.Common.NavigateCrewTeamHierarchyDialog(NavigationContext, navigationParameter);
        }
        private void RemoveTeam()
        {
            // Goes through the property, so the crew list reloads without a team filter.
            SelectedTeam = null;
        }
        private async Task GetConfigurationDetails(CancellationToken token)
        {
            // Defaults to false, so a cancelled or empty attribute lookup leaves team structure
            // off.
            IsTeamStructureApplicable = false;
            List<VesselSpecificAttribute> result = null;
            List<VesselSpecificAttributeType> request = new List<VesselSpecificAttributeType>();
            request.Add(VesselSpecificAttributeType.IsCrewTeamStructureApplicable);
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && request != null)
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = _vesselId,
                        AttributeType = request
                    }, token);
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Only the IsCrewTeamStructureApplicable attribute counts, matched by its lookup code.
            // A missing entry or a null ValueBit leaves the flag false; otherwise the stored bit
            // is used. For example, ValueBit true gives true and ValueBit null gives false.
            if (result != null && result.Any() && result.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.IsCrewTeamStructureApplicable)))
            {
                VesselSpecificAttribute manageCrew = result.Where(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.IsCrewTeamStructureApplicable)).FirstOrDefault();
                IsTeamStructureApplicable = !(manageCrew != null && manageCrew.ValueBit.HasValue) ? false : manageCrew.ValueBit.Value;
            }
        }

        private void SelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> SelectedRank)
        {
            // Any rank change, including clearing it, reloads the crew and re-evaluates commands.
            GetCrewMembers();
            RaiseCommandChanges();
        }
        private bool CanPrintReport()
        {
            // Returns false only when Period, department and rank selection are all null; any one
            // of them set enables printing. For example, a null Period with the All department
            // still gives true, and Validate in PrintReport then rejects the missing period.
            return (Period == null && SelectedDepartment == null) && RankLookup?.SelectedItem == null ? false : true;
        }

        private void PrintReport()
        {
            // Validation runs the Period rule from CreateValidations. An empty crew list then
            // stops with an error instead of exporting.
            if (Validate())
            {
                if (CrewMemberCollection == null || !CrewMemberCollection.Any() || CrewMemberCollection == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No crew member found against given parameters.");

                    return;
                }
                if (CrewMemberCollection != null && CrewMemberCollection.Any())
                {

                    // Started without awaiting, so the command returns at once while
                    // PrintReportAsync manages its own busy state and cancellation.
                    Task printReport = PrintReportAsync();
                }
            }
        }
        private async Task PrintReportAsync()
        {
            // Period is non-null here because PrintReport validates it first. The window is one
            // month from the chosen day: the 1st of a month gives that month's last day, and the
            // 10th gives the 9th of the next month.
            DateTime FromDate = (DateTime)Period;
            DateTime ToDate = ((DateTime)Period).AddMonths(1).AddDays(-1);
            AddIsBusy();
            // Replaces the shared cancellation token the same way RefreshAsync does before
            // starting the export.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // The report definition is found by the key of the
                // WorkAndRestIndividualMonthlyHoursExcel entry, and its output is forced to Excel.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.WorkAndRestIndividualMonthlyHoursExcel), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Excel;

                    // Parameters are matched by substring, so any parameter whose name contains a
                    // marker gets that value. If several markers match one name, the later check
                    // wins.
                    foreach (EvraTo.Contracts.DtoClasses.ReportLightTypes.ReportParameter item in reportRequest.ReportParameters)
                    {
                        if (item.ParameterName.Contains("@VES_ID"))
                            item.ValueToSet = new List<object>() { _vesselId };
                        if (item.ParameterName.Contains("@START_DATE"))
                            item.ValueToSet = new List<object>() { FromDate };
                        if (item.ParameterName.Contains("@END_DATE"))
                            item.ValueToSet = new List<object>() { ToDate };
                        // The All department sends an empty string rather than null.
                        if (item.ParameterName.Contains("@DEP_ID"))
                            item.ValueToSet = new List<object>() { SelectedDepartment == null || string.IsNullOrEmpty(SelectedDepartment.Identifier) ? "" : SelectedDepartment.Identifier }; ;
                        // Sends null when no rank is picked.
                        if (item.ParameterName.Contains("@RNK_ID"))
                            item.ValueToSet = new List<object>() { RankLookup != null && RankLookup.SelectedItem != null && RankLookup.SelectedItem.Entity != null ? RankLookup.SelectedItem.Entity.RankId : null };
                        if (item.ParameterName.Contains("@IsCrewTeamStructureApplicable"))
                            item.ValueToSet = new List<object>() { SelectedTeam != null && IsTeamStructureApplicable ? true : false };
                        // The top hierarchy node is recognised as a team with no parent whose name
                        // equals the vessel name. GetCrewMembers uses the same test, so the
                        // printed crew matches the listed crew.
                        if (item.ParameterName.Contains("@IsParentNodeSelected"))
                            item.ValueToSet = new List<object>() { SelectedTeam != null && SelectedTeam.ParentCthId == null && SelectedTeam.TeamName == VesselName ? true : false };
                        if (item.ParameterName.Contains("@IsShowSelectedTeam"))
                            item.ValueToSet = new List<object>() { false };
                        // The Unassigned team is recognised by its CthId.
                        if (item.ParameterName.Contains("@IsShowUnassignedCrew"))
                            item.ValueToSet = new List<object>() { SelectedTeam != null && SelectedTeam.CthId == "Unassigned" ? true : false };
                        if (item.ParameterName.Contains("@CrewTeam"))
                            item.ValueToSet = new List<object>() { SelectedTeam != null ? SelectedTeam.CthId : null };
                        // Checked crew are sent as a comma-joined WrkId list, so three checked
                        // rows with ids a, b and c give "a,b,c". With none checked, the parameter
                        // keeps whatever value it already had.
                        if (item.ParameterName.Contains("@WRK_ID"))
                        {
                            String WrkId = null;
                            if (CrewMemberCollection != null && CrewMemberCollection.Any(x => x.IsSelected))
                            {
                                WrkId = string.Join(",", CrewMemberCollection.Where(x => x.IsSelected).Select(y => y.Entity.WrkId).ToArray());
                                item.ValueToSet = new List<object>() { WrkId };

                            }
                            WrkId = null;
                        }
                    }

                    // The progress indicator is created only after all parameters are set. It is
                    // removed again in finally or when it reports completion.
                    CreateProgess();

                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();

            }
        }

        private void CreateProgess()
        {
            // An existing indicator is reused, so at most one ProgressComplete subscription is
            // active at a time.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Completion drops the indicator. CleanupProgess checks for null, so the second call
            // from finally does nothing.
            CleanupProgess();
        }
        private async Task GetCrewDepartment(CancellationToken token)
        {
            List<Lookup> result = new List<Lookup>();
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetOnboardDepartmentDetail(_vesselId, token);
            }
            catch (OperationCanceledException) { }
            // A null or empty result leaves the previous department list and rank lookup
            // untouched.
            if (result != null && result.Any())
            {
                DepartmentList = new List<Lookup>();
                // An All entry with no identifier is added. Sorting by Identifier puts its null
                // key first, so All becomes the default selection.
                result.Add(new Lookup()
                {
                    Description = "All",
                    Identifier = null,
                    LongDescription = "All"
                });
                DepartmentList.AddRange(result.OrderBy(x => x.Identifier));
                // The backing field is set and the change raised by hand, so the setter's crew
                // reload and rank handling do not run during refresh.
                _selectedDepartment = DepartmentList.FirstOrDefault();
                RaisePropertyChanged(() => SelectedDepartment);
                IsRankLookupReadOnly = false;
                // A new rank lookup replaces any earlier one and is limited to the default
                // department, which for All is null.
                RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedRankChanged);
                RankLookup.DepartmentId = _selectedDepartment.Identifier;
            }
        }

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
            catch (OperationCanceledException) { }
            // Unchanged when no header is returned or the call was cancelled. The name is also
            // compared with team names to detect the top hierarchy node.
            if (vesselHeaderDetails != null)
            {
                VesselName = vesselHeaderDetails.Name;
            }
        }

        private void GetCrewMembers()
        {
            CrewMemberCollection = null;
            // Each filter change builds a new collection for the current filters instead of
            // refreshing the existing one.
            CrewMemberCollection = new OnboardCrewDetailCollectionViewModel(NavigationContext);
            CrewMemberCollection.OnRefreshComplete += CompleteProcess;
            // Dates use the same one-month window as PrintReportAsync and fall back to the current
            // time when no period is set. The team flags mirror the report parameters so the
            // listed crew matches the export.
            CrewMemberCollection.RequestParameter = new CrewWorkHistoryResquest
            {
                DepId = SelectedDepartment != null ? SelectedDepartment.Identifier : null,
                FromDate = this.Period ?? DateTime.Now,
                ToDate = (this.Period ?? DateTime.Now).AddMonths(1).AddDays(-1),
                VesId = _vesselId,
                RnkId = RankLookup != null && RankLookup.SelectedItem != null && RankLookup.SelectedItem.Entity != null ? RankLookup.SelectedItem.Entity.RankId : null,
                CthId = SelectedTeam != null ? SelectedTeam.CthId : null,
                IsCrewTeamStructureApplicable = SelectedTeam != null && IsTeamStructureApplicable,
                IsParentNodeSelected = SelectedTeam != null ? SelectedTeam.ParentCthId == null && SelectedTeam.TeamName == VesselName : false,
                IsShowUnassignedCrew = SelectedTeam != null ? SelectedTeam.CthId == "Unassigned" : false,
                IsShowSelectedTeam = false,
            };

            // Balanced by RemoveIsBusy in CompleteProcess, which runs when the collection raises
            // OnRefreshComplete.
            AddIsBusy();
            CrewMemberCollection.Refresh();
        }

        private void CompleteProcess()
        {
            if (CrewMemberCollection != null && CrewMemberCollection.Any())
            {
                // Each row's OnSelected is pointed at SetSelectedCount, so checking or unchecking
                // a member updates the count.
                CrewMemberCollection.ToList().ForEach(x => x.OnSelected = SetSelectedCount);
            }
            // Also runs for an empty result, so the count returns to zero.
            SetSelectedCount();
            RemoveIsBusy();
        }

        private void CreateValidations()
        {
            AddPropertyValidation(() => Period, () =>
            {
                // Period is the only validated field, so Validate in PrintReport fails only while
                // it is null.
                return Period == null ? "Period cannot be blank." : string.Empty;
            });
        }
        private void SetSelectedCount()
        {
            if (CrewMemberCollection != null)
            {
                // Moves the current row to the first member, or null for an empty list, then
                // counts the checked rows; two of five checked gives 2.
                CrewMemberCollection.SelectedItem = CrewMemberCollection.FirstOrDefault();
                CrewMemberCollection.SelectedItemCount = CrewMemberCollection.Any(x => x.IsSelected) ? CrewMemberCollection.Count(x => x.IsSelected) : 0;
            }
        }

        private void SetSelectedTeam(VesselCrewTeamHierarchyResponse team)
        {
            // Both branches go through the SelectedTeam setter, so a changed team, or a cleared
            // one, reloads the crew.
            if (team != null)
            {
                SelectedTeam = team;
            }
            else
            {
                SelectedTeam = null;
            }
        }
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribes before dropping the reference, so a later completion from the old
                // indicator no longer reaches this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        public override void Cleanup()
        {
            // Team messages are stopped first, so no team update arrives while the view model is
            // being torn down.
            Messenger.Default.Unregister<VesselCrewTeamHierarchyResponse>(this, ID, SetSelectedTeam);
            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }
            if (SelectedDepartment != null)
            {
                // Goes through the setter, which also clears the rank selection and requests a
                // crew reload before RankLookup is cleaned below.
                SelectedDepartment = null;
            }
            if (RankLookup != null)
            {
                RankLookup.CleanupItems();
                RankLookup.Clear();
                RankLookup.Cleanup();
                RankLookup = null;
            }
            if (CrewMemberCollection != null)
            {
                // CompleteProcess is detached before the collection is cleaned up.
                CrewMemberCollection.OnRefreshComplete -= CompleteProcess;
                CrewMemberCollection.Cleanup();
                CrewMemberCollection = null;
            }
            if (SelectedCrewMember != null)
            {
                SelectedCrewMember.Cleanup();
                SelectedCrewMember = null;
            }
            if (SelectedTeam != null)
            {
                // The field is cleared directly, bypassing the setter's crew reload.
                _selectedTeam = null;
            }
            // Dropping the cached commands makes the getters build new ones if the view model is
            // used again.
            _openTeamHierarchyCommand = null;
            _printCommand = null;
            _removeCommand = null;
            _additionalColumnCheckUnchecked = null;
            CleanupProgess();
            base.Cleanup();
        }
        #endregion Methods
    }
}
