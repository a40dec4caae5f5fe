/*
 * Drives a monthly crew-hours report for one vessel. RefreshAsync takes the vessel id from a
 * parameter dictionary and then loads the departments, the vessel name and one vessel attribute at
 * the same time; that attribute decides whether team structure applies. A change to the period,
 * department, rank or team each rebuilds the crew list through GetCrewMembers. Ranks report back
 * through a RankLookup callback, and teams arrive through a Messenger registration keyed by ID.
 * Printing checks the period, needs a non-empty crew list, fills a report definition's parameters
 * from the same filters and exports it as PDF. Busy markers are paired: GetCrewMembers adds one
 * that CompleteProcess removes when the collection reports its refresh is done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Individual monthly hours report.
    /// </summary>
    public class ReportIndividualMonthlyHoursViewModel : BaseNavigationViewModel
    {
        private string _crewSelectionText;
        /// <summary>
        /// Team picked in the hierarchy dialog and delivered through SetSelectedTeam; null means no
        /// team filter, and every team flag sent to the crew request and the report then evaluates
        /// to false.
        /// </summary>
        private VesselCrewTeamHierarchyResponse _selectedTeam;
        /// <summary>
        /// Reset to false at the start of every configuration load, so a vessel without the
        /// attribute, or a cancelled load, never keeps a value from an earlier vessel.
        /// </summary>
        private bool _isTeamStructureApplicable;
        private ProgressIndicator _progress;
        /// <summary>
        /// Start of the report month; the end is always derived as Period plus one month minus one
        /// day, so a period on the 1st of a 31-day month ends on the 31st, and one on the 15th ends
        /// on the 14th of the next month.
        /// </summary>
        private DateTime? _period;
        private List<Lookup> _departmentList;
        private Lookup _selectedDepartment;
        /// <summary>
        /// Created either lazily in the SelectedDepartment setter or fresh in GetCrewDepartment;
        /// its callback SelectedRankChanged reloads the crew list whenever the rank changes.
        /// </summary>
        private RankLookupControlViewModel _rankLookup;
        private bool _isRankLookupReadOnly;
        /// <summary>
        /// Replaced with a new instance on every filter change rather than refilled, so handlers
        /// and request parameters always belong to the current instance.
        /// </summary>
        private OnboardCrewDetailCollectionViewModel _crewMemberCollection;
        private OnboardCrewMemberDetailViewModel _selectedCrewMember;
        private string _vesselName;

        private RelayCommand _additionalColumnCheckUnchecked;
        private RelayCommand _openTeamHierarchyCommand;
        private RelayCommand _removeCommand;
        private RelayCommand _printCommand;

        /// <summary>
        /// CrewSelectionText.
        /// </summary>
        public string CrewSelectionText
        {
            get => _crewSelectionText;
            set => Set(() => CrewSelectionText, ref _crewSelectionText, value);
        }

        /// <summary>
        /// SelectedTeam.
        /// </summary>
        public VesselCrewTeamHierarchyResponse SelectedTeam
        {
            get => _selectedTeam;
            set
            {
                // Set returns true only when the value actually changes, so re-sending the same
                // team does not trigger a second crew reload.
                if (Set(() => SelectedTeam, ref _selectedTeam, value))
                {
                    RaiseCommandChanges();
                    GetCrewMembers();
                }
            }
        }

        /// <summary>
        /// IsTeamStructureApplicable.
        /// </summary>
        public bool IsTeamStructureApplicable
        {
            get => _isTeamStructureApplicable;
            set => Set(() => IsTeamStructureApplicable, ref _isTeamStructureApplicable, value);
        }

        /// <summary>
        /// Progress.
        /// </summary>
        public ProgressIndicator Progress
        {
            get => _progress;
            set => Set(() => Progress, ref _progress, value);
        }

        /// <summary>
        /// Period.
        /// </summary>
        public DateTime? Period
        {
            get => _period;
            set
            {
                // Clearing the period skips the reload but still re-queries the print command,
                // because Period is one of the conditions in CanPrintReport.
                if (Set(() => Period, ref _period, value))
                {
                    if (Period.HasValue) GetCrewMembers();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// DepartmentList.
        /// </summary>
        public List<Lookup> DepartmentList
        {
            get => _departmentList;
            set => Set(() => DepartmentList, ref _departmentList, value);
        }

        /// <summary>
        /// SelectedDepartment.
        /// </summary>
        public Lookup SelectedDepartment
        {
            get => _selectedDepartment;
            set
            {
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    if (SelectedDepartment != null)
                    {
                        // The rank lookup may not exist yet, for example when a department is
                        // assigned before GetCrewDepartment has built it, as in design mode.
                        if (RankLookup == null)
                            RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedRankChanged);

                        if (!string.IsNullOrWhiteSpace(SelectedDepartment.Identifier))
                        {
                            RankLookup.DepartmentId = SelectedDepartment.Identifier;
                            RankLookup.SelectedItem = null; // Clear any selected record as the filter key has been changed.
                        }
                        else
                        {
                            // The "All" entry carries a null Identifier, so choosing it removes
                            // the department filter from the rank lookup while leaving the current
                            // rank selection in place.
                            RankLookup.DepartmentId = null;
                        }

                        // Rank selection is allowed only while some department, including "All",
                        // is selected.
                        IsRankLookupReadOnly = false;
                    }
                    else
                    {
                        if (SelectedDepartment == null)
                        {
                            IsRankLookupReadOnly = true;
                            RankLookup.SelectedItem = null; // Clear any selected record as the filter key has been changed.
                        }
                    }

                    // Every real department change reloads the crew list and re-evaluates
                    // printing, in that order.
                    GetCrewMembers();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// RankLookup.
        /// </summary>
        public RankLookupControlViewModel RankLookup
        {
            get => _rankLookup;
            set => Set(() => RankLookup, ref _rankLookup, value);
        }

        /// <summary>
        /// RankControl ReadOnly on Department not selected.
        /// </summary>
        public bool IsRankLookupReadOnly
        {
            get => _isRankLookupReadOnly;
            set => Set(() => IsRankLookupReadOnly, ref _isRankLookupReadOnly, value);
        }

        /// <summary>
        /// CrewMemberCollection.
        /// </summary>
        public OnboardCrewDetailCollectionViewModel CrewMemberCollection
        {
            get => _crewMemberCollection;
            set => Set(() => CrewMemberCollection, ref _crewMemberCollection, value);
        }

        /// <summary>
        /// SelectedCrewMember.
        /// </summary>
        public OnboardCrewMemberDetailViewModel SelectedCrewMember
        {
            get => _selectedCrewMember;
            set
            {
                if (Set(() => SelectedCrewMember, ref _selectedCrewMember, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// VesselName.
        /// </summary>
        public string VesselName
        {
            get => _vesselName;
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        /// <summary>
        /// AdditionalColumnCheckUnchecked.
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked => _additionalColumnCheckUnchecked ??= new RelayCommand(SetSelectedCount);

        /// <summary>
        /// OpenTeamHierarchyCommand.
        /// </summary>
        public RelayCommand OpenTeamHierarchyCommand => _openTeamHierarchyCommand ??= new RelayCommand(OpenTeamHierarchy);

        /// <summary>
        /// RemoveCommand.
        /// </summary>
        public RelayCommand RemoveCommand => _removeCommand ??= new RelayCommand(RemoveTeam);

        /// <summary>
        /// PrintCommand.
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(PrintReport, CanPrintReport));

        /// <summary>
        /// Set from the refresh parameter; a refresh without a dictionary parameter keeps the
        /// previous vessel id.
        /// </summary>
        private string _vesselId = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportIndividualMonthlyHoursViewModel"/> class.
        /// </summary>
        public ReportIndividualMonthlyHoursViewModel()
            : base("Individual Monthly Hours", "Individual Monthly Hours")
        {
            #region Subscribe to Exchange

            // Only messages sent with this view model's ID as token reach SetSelectedTeam;
            // OpenTeamHierarchy passes the same ID as ParentId, and Cleanup removes the
            // registration.
            Messenger.Default.Register<VesselCrewTeamHierarchyResponse>(this, ID, SetSelectedTeam);

            #endregion

            // The rank lookup stays read-only until departments have loaded or a department is
            // selected.
            IsRankLookupReadOnly = true;

            CreateValidations();

            // Sample values for the designer only; at runtime the same properties are filled by
            // RefreshAsync and the loaders.
            if(IsInDesignMode)
            {
                VesselName = "Afrodite";
                Period = DateTime.Today;
                DepartmentList = new List<Lookup>
                {
                    new Lookup
                    {
                        Description = "House Keeping"
                    }
                };
                SelectedDepartment = DepartmentList.FirstOrDefault();
                CrewMemberCollection = new OnboardCrewDetailCollectionViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                {
                    new OnboardCrewMemberDetailViewModel(new OnboardCrewMemberDetail
                    {
                        FirstName = "Jonathan",
                        LastName = "Jono"
                    }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                };
                RankLookup =
                    new RankLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null)
                    {
                        SelectedItem = new BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Crew.SearchCrewRankResponse>(new EvraTo.DataServices.Shared.Contracts.Crew.SearchCrewRankResponse
                        {
                            RankDescription = "Chief Engineer"
                        })
                    };
            }
        }

        #region EntryPoint

        /// <summary>
        /// Refresh data.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            #region Get parameter passed

            // The indexer throws if the dictionary has no "VesselId" key, and a non-string value
            // becomes null, which then skips the whole load below.
            if (parameter is Dictionary<string, object> refreshParameter)
            {
                _vesselId = refreshParameter["VesselId"] as string;
            }

            #endregion

            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // A fresh, empty collection is installed and counted at zero before loading, so a
                // previous vessel's crew never shows during the reload.
                CrewMemberCollection = new OnboardCrewDetailCollectionViewModel(NavigationContext);
                CrewMemberCollection.OnRefreshComplete += CompleteProcess;
                SetSelectedCount();

                AddIsBusy();
                // The current token is released before a new one is created, so the three loads
                // below share one new token.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();
                // The three loads run together; each catches its own cancellation, so the WhenAll
                // completes and the busy marker is removed.
                await Task.WhenAll(GetCrewDepartment(token), GetVesselName(token), GetConfigurationDetails(token));
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Reads the single vessel attribute that decides IsTeamStructureApplicable; a cancelled
        /// call leaves result null and the flag false.
        /// </summary>
        private async Task GetConfigurationDetails(CancellationToken token)
        {
            IsTeamStructureApplicable = false;
            List<EvraTo.Contracts.Custom.Common.VesselSpecificAttribute> result = null;
            List<VesselSpecificAttributeType> request = new List<VesselSpecificAttributeType>();
            request.Add(VesselSpecificAttributeType.CrewTeamCanPlanningTeamMemberFromAnyTeam);

            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                {
                    VesselId = _vesselId,
                    AttributeType = request
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                if (result != null && result.Any())
                {
                    // Matched by lookup code rather than by position, and a missing ValueBit
                    // counts as false.
                    if (result.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.CrewTeamCanPlanningTeamMemberFromAnyTeam.GetKeyValue()))
                    {
                        var manageCrew = result.Where(x => x.VlkIdLookupCode == VesselSpecificAttributeType.CrewTeamCanPlanningTeamMemberFromAnyTeam.GetKeyValue()).FirstOrDefault();
                        IsTeamStructureApplicable = manageCrew?.ValueBit ?? false;
                    }
                }
            }
        }

        /// <summary>
        /// RaiseCommandChanges.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Lets the print button follow the current filters; the base class then raises its own
            // command changes.
            PrintCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Initialise values on Startup.
        /// </summary>
        protected override void Initialise()
        {
            // Gives bindings an empty list before GetCrewDepartment replaces it.
            DepartmentList = new List<Lookup>();
        }

        #endregion

        /// <summary>
        /// Open team hierarchy.
        /// </summary>
        private void OpenTeamHierarchy()
        {
            // ParentId carries this view model's ID, the same token used for the team Messenger
            // registration in the constructor.
            var commonViewNavigationParameter = new CommonViewNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID
            };

            VMService.ModuleNavigationService.Common.
                NavigateCrewTeamHierarchyDialog(NavigationContext, commonViewNavigationParameter);
        }

        /// <summary>
        /// Remove Selected team.
        /// </summary>
        private void RemoveTeam()
        {
            // Goes through the SelectedTeam setter, so removing the team also reloads the crew
            // list without a team filter.
            SelectedTeam = null;
        }

        /// <summary>
        /// SelectedRankChanged.
        /// </summary>
        private void SelectedRankChanged(BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Crew.SearchCrewRankResponse> SelectedRank)
        {
            // GetCrewMembers reads the rank from RankLookup itself rather than from the callback
            // argument.
            GetCrewMembers();
            RaiseCommandChanges();
        }

        /// <summary>
        /// CanPrintReport.
        /// </summary>
        /// <returns>Can Print Report.</returns>
        private bool CanPrintReport() => Period.HasValue || SelectedDepartment != null || RankLookup?.SelectedItem != null;

        /// <summary>
        /// PrintReport.
        /// </summary>
        private void PrintReport()
        {
            if (Validate())
            {
                // no crew member found against given parameter.
                if ((CrewMemberCollection != null && !CrewMemberCollection.Any()) || CrewMemberCollection == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No crew member found against given parameters.");
                }
                else if (CrewMemberCollection != null && CrewMemberCollection.Any())
                {
                    // Started without awaiting; PrintReportAsync handles its own busy marker,
                    // progress and cancellation.
                    var task = PrintReportAsync();
                }
            }
        }

        /// <summary>
        /// PrintReportAsync.
        /// </summary>
        /// <returns>Task.</returns>
        private async Task PrintReportAsync()
        {
            AddIsBusy();
            // Releasing the current token before creating a new one ties this export to a fresh
            // token.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            try
            {
                // The report definition is looked up by the key value of the ReportMaster entry; a
                // null result leads to the "No details found." warning.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.CrewMonthlyReportByDepartmentRankForVessel.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    // Each check is a separate if on a substring match, so a parameter whose name
                    // contains several tokens ends up with the value from the last matching check.
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VES_ID"))
                            reportParameter.ValueToSet = new List<object> { _vesselId };

                        if (reportParameter.ParameterName.Contains("@DEP_ID"))
                            reportParameter.ValueToSet = new List<object> { SelectedDepartment == null || string.IsNullOrEmpty(SelectedDepartment.Identifier) ? "" : SelectedDepartment.Identifier };

                        if (reportParameter.ParameterName.Contains("@WRK_ID"))
                        {
                            string WrkId = null;
                            // Sends the ticked members' WrkIds joined by commas, so ticking
                            // members with ids A and B gives "A,B"; with nothing ticked the
                            // parameter keeps the value from the report definition.
                            if (CrewMemberCollection != null && CrewMemberCollection.Any(x => x.IsSelected))
                            {
                                WrkId = string.Join(",", CrewMemberCollection.Where(x => x.IsSelected).Select((y) => y.Entity.WrkId).ToArray());
                                reportParameter.ValueToSet = new List<object> { WrkId };
                            }
                            WrkId = null;
                        }

                        if (reportParameter.ParameterName.Contains("@RNK_ID"))
                            reportParameter.ValueToSet = new List<object> { RankLookup == null || RankLookup.SelectedItem == null || RankLookup.SelectedItem.Entity == null  ? null : RankLookup.SelectedItem.Entity.RankId };

                        if (reportParameter.ParameterName.Contains("@START_DATE"))
                            reportParameter.ValueToSet = new List<object> { Period.Value };

                        if (reportParameter.ParameterName.Contains("@END_DATE"))
                            reportParameter.ValueToSet = new List<object> { Period.Value.AddMonths(1).AddDays(-1) };

                        if (reportParameter.ParameterName.Contains("@IsCrewTeamStructureApplicable"))
                            reportParameter.ValueToSet = new List<object> { SelectedTeam != null && IsTeamStructureApplicable ? true : false };

                        if (reportParameter.ParameterName.Contains("@IsParentNodeSelected"))
                            reportParameter.ValueToSet = new List<object> { SelectedTeam != null && SelectedTeam.ParentCthId == null && SelectedTeam.TeamName == VesselName ? true : false };

                        if (reportParameter.ParameterName.Contains("@IsShowSelectedTeam"))
                            reportParameter.ValueToSet = new List<object> { false };

                        if (reportParameter.ParameterName.Contains("@IsShowUnassignedCrew"))
                            reportParameter.ValueToSet = new List<object> { SelectedTeam != null && SelectedTeam.CthId == "Unassigned" ? true : false };

                        if (reportParameter.ParameterName.Contains("@CrewTeam"))
                            reportParameter.ValueToSet = new List<object> { SelectedTeam != null ? SelectedTeam.CthId : null };
                    }

                    // The indicator is created only if none exists; its completion handler removes
                    // it again.
                    CreateProgess();

                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                // Runs after success, cancellation or a missing definition; CleanupProgess checks
                // for null, so it is harmless if completion already removed the indicator.
                CleanupProgess();
            }
        }

        /// <summary>
        /// CreateProgess.
        /// </summary>
        private void CreateProgess()
        {
            // Reuses an existing indicator so the completion handler is never attached twice.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// ProgressIndicatorOnProgressComplete.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Gets crew department list.
        /// </summary>
        private async Task GetCrewDepartment(CancellationToken token)
        {
            // Starts as an empty list, so a cancelled call falls through the Any check and leaves
            // the current departments untouched.
            List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> result = new List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>();

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetOnboardDepartmentDetail(_vesselId, token);
            }
            catch (OperationCanceledException) { }

            if (result != null && result.Any())
            {
                // The added "All" entry has a null Identifier; the ordering places null keys
                // first, so "All" becomes the first item and the default selection.
                result.Add(new Lookup { Description = "All", Identifier = null, LongDescription = "All"});
                DepartmentList = result.OrderBy(x => x.Identifier).ToList();
                // Assigning the backing field skips the setter, so no crew reload or rank lookup
                // change runs here; the change notification is raised by hand instead.
                _selectedDepartment = DepartmentList.FirstOrDefault();
                RaisePropertyChanged(() => SelectedDepartment);

                IsRankLookupReadOnly = false;
                RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedRankChanged);
                // With "All" selected this sets a null department id, which leaves the rank lookup
                // unfiltered.
                RankLookup.DepartmentId = _selectedDepartment.Identifier;
            }
        }

        /// <summary>
        /// Get vessel preview data.
        /// </summary>
        private async Task GetVesselName(CancellationToken token)
        {
            // The name is shown on screen and is also compared with team names to detect the root
            // node.
            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview vesselHeaderDetails = null;
            try
            {
                vesselHeaderDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
            }
            catch (OperationCanceledException) { }

            if (vesselHeaderDetails != null)
            {
                VesselName = vesselHeaderDetails.Name;
            }
        }

        #region Process

        /// <summary>
        /// Gets the crew members.
        /// </summary>
        private void GetCrewMembers()
        {
            // The old instance is replaced outright; only the new one gets the CompleteProcess
            // handler.
            CrewMemberCollection = null;
            CrewMemberCollection = new OnboardCrewDetailCollectionViewModel(NavigationContext);
            CrewMemberCollection.OnRefreshComplete += CompleteProcess;
            // Without a period the request uses the current moment as start and one month later
            // minus a day as end.
            CrewMemberCollection.RequestParameter = new CrewWorkHistoryResquest
            {
                DepId = SelectedDepartment != null ? SelectedDepartment.Identifier : null,
                FromDate = Period ?? DateTime.Now,
                ToDate = Period != null ? Period.Value.AddMonths(1).AddDays(-1) : DateTime.Now.AddMonths(1).AddDays(-1),
                VesId = _vesselId,
                RnkId = RankLookup == null || RankLookup.SelectedItem == null || RankLookup.SelectedItem.Entity == null ? null : RankLookup.SelectedItem.Entity.RankId,
                CthId = SelectedTeam != null ? SelectedTeam.CthId : null,
                IsCrewTeamStructureApplicable = SelectedTeam != null && IsTeamStructureApplicable,
                IsParentNodeSelected = SelectedTeam != null && SelectedTeam.ParentCthId == null && SelectedTeam.TeamName == VesselName,
                IsShowUnassignedCrew = SelectedTeam != null && SelectedTeam.CthId == "Unassigned",
                IsShowSelectedTeam = false,
            };

            // Paired with the RemoveIsBusy in CompleteProcess, which runs only when the collection
            // raises OnRefreshComplete.
            AddIsBusy();
            CrewMemberCollection.Refresh();
        }

        /// <summary>
        /// Completes the process.
        /// </summary>
        private void CompleteProcess()
        {
            if (CrewMemberCollection != null && CrewMemberCollection.Any())
            {
                // Each loaded member gets SetSelectedCount as its OnSelected callback, so ticking
                // or unticking a member updates the count immediately.
                CrewMemberCollection.ToList().ForEach(x => x.OnSelected = SetSelectedCount);
            }

            // Also runs for an empty result, which sets the count to zero.
            SetSelectedCount();

            RemoveIsBusy();
        }

        /// <summary>
        /// Sets the record selected count
        /// </summary>
        private void SetSelectedCount()
        {
            if (CrewMemberCollection != null)
            {
                CrewMemberCollection.SelectedItem = CrewMemberCollection.FirstOrDefault();
                // Counts ticked members, so five loaded members with two ticked gives 2; with none
                // ticked it is 0.
                CrewMemberCollection.SelectedItemCount = CrewMemberCollection.Any
                    (x => x.IsSelected) ? CrewMemberCollection.Count(x => x.IsSelected) : 0;
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// Sets the validation.
        /// </summary>
        private void CreateValidations()
        {
            // Returns the message while Period is null and an empty string once it has a value.
            AddPropertyValidation(() => Period, () =>
                !Period.HasValue ? "Period cannot be blank." : string.Empty);
        }
        #endregion

        #region Progress

        /// <summary>
        /// SetSelectedTeam.
        /// </summary>
        private void SetSelectedTeam(VesselCrewTeamHierarchyResponse team)
        {
            // Both branches assign the team as received, so a null message clears the team filter
            // and reloads the crew through the setter.
            if (team != null)
            {
                SelectedTeam = team;
            }
            else
            {
                SelectedTeam = null;
            }

        }

        /// <summary>
        /// Cleanup Progess Indicator.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // The handler is detached before the reference is dropped, so a late completion
                // event cannot reach this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        #endregion

        /// <summary>
        /// CleanUp.
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same ID token and handler as the registration, so only this subscription is
            // removed.
            Messenger.Default.Unregister<VesselCrewTeamHierarchyResponse>(this, ID, SetSelectedTeam);

            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }

            if (SelectedDepartment != null)
            {
                // Setting this through the property runs the setter's read-only and rank-clearing
                // logic, which touches RankLookup, so it must come before RankLookup is torn down
                // below.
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
                // Clears the backing field directly so the setter does not start another crew
                // reload during cleanup.
                _selectedTeam = null;
            }

            if (_printCommand != null)
            {
                // Dropping the lazily created command means a later PrintCommand access builds a
                // new one.
                _printCommand = null;
            }

            CleanupProgess();

            // Base cleanup runs last, after every resource owned here has been released.
            base.Cleanup();
        }
    }
}
