/*
 * Drives an accident event-detail screen by loading an incident's accident record, wrapping it in
 * an AccidentEventDetailViewModel and keeping a set of picker properties (reported-to crew, area
 * supervisor, rank, PPE worn) in step with that wrapper. The constructor registers for a
 * "RefreshEventDetails" message, adds validation rules and calls Refresh. Refresh creates the crew
 * lookup once, then loads the dropdown lookups and crew ranks in parallel before fetching the
 * event detail, so rank and PPE matching can use them. After the detail arrives the crew lookup is
 * refreshed, and its completion handler matches stored crew identifiers back to crew entries. Save
 * copies the PPE selection into the entity's attribute list before delegating to the wrapper's
 * Save, and a successful save triggers Refresh again; AddIsBusy and RemoveIsBusy calls are paired
 * throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HazOcs.ViewModel.Data;
using EvraTo.Framework.HazOcs.ViewModel.Data.Start.Accident;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.EventDetails
{
    /// <summary>
    /// Accident overview view model
    /// </summary>
    public class AccidentOverviewViewModel : BaseViewModel
    {
        /// <summary>
        /// On property changed on wrapper
        /// </summary>
        public Action OnPropertyChanged;
        /// <summary>
        /// bool use to check if crew lookup is busy
        /// </summary>
        private bool _isCrewLookupBusy;
        /// <summary>
        /// Key of the incident being shown. When blank, GetEventDetail makes no service call and
        /// SetDetailsOnRefresh skips all crew matching.
        /// </summary>
        private string _incidentId;
        /// <summary>
        /// Vessel key given to the crew lookup and to the crew rank query. It is compared with the
        /// lookup's current VesselId to decide whether the crew list needs reloading, and a blank
        /// value leaves CrewRanks unfetched.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// holds the value to indicate if the page is loaded for the first time
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Incident's date
        /// </summary>
        private DateTime? _incidentDate;
        /// <summary>
        /// Backing property for AccidentDetail
        /// </summary>
        private AccidentEventDetailViewModel _accidentDetail;
        /// <summary>
        /// Backing property for IsReadOnlyMode
        /// </summary>
        private bool _isReadOnlyMode;
        /// <summary>
        /// Backing property for IncidentCommon
        /// </summary>
        private IncidentCommon _incidentCommon;
        /// <summary>
        /// Backing property for AccidentDutyLookup
        /// </summary>
        private List<Lookup> _accidentDutyLookup;
        /// <summary>
        /// Backing property for AccidentDeptLookup
        /// </summary>
        private List<Lookup> _accidentDeptLookup;
        /// <summary>
        /// /// Backing property for InjuryTypeLookup
        /// </summary>
        private List<Lookup> _injuryTypeLookup;
        /// <summary>
        /// Backing property for AccidentTypeLookup
        /// </summary>
        private List<Lookup> _accidentTypeLookup;
        /// <summary>
        /// Backing property for BodyAreasLookup
        /// </summary>
        private List<Lookup> _bodyAreasLookup;
        /// <summary>
        /// Backing property for CrewLookup
        /// </summary>
        private OnboardCrewScrollCollectionViewModel _crewLookup;
        /// <summary>
        /// Crew entry picked as "reported to". The validation rule accepts either this or the
        /// free-text name in _crewReportedTo.
        /// </summary>
        private OnboardCrewSearchResponseViewModel _selectedCrewReportedTo;
        /// <summary>
        /// Free-text "reported to" name, written into the detail's ReportedToName. It is used when
        /// the person is not in the crew lookup.
        /// </summary>
        private string _crewReportedTo;
        /// <summary>
        /// Crew entry picked as area supervisor. Changing it also recalculates the selected rank
        /// and whether the rank box is editable.
        /// </summary>
        private OnboardCrewSearchResponseViewModel _selectedSupervisor;
        /// <summary>
        /// Free-text supervisor name, written into the detail's AreaSupervisorName.
        /// </summary>
        private string _supervisor;
        /// <summary>
        /// Ranks for the vessel from the vessel service. They are used to resolve both the saved
        /// AreaSupervisorRank and a picked supervisor's RankId into a Lookup.
        /// </summary>
        private List<Lookup> _crewRanks;
        /// <summary>
        /// Rank chosen from CrewRanks. Its Identifier is written to AreaSupervisorRank, and a null
        /// value clears that field.
        /// </summary>
        private Lookup _selectedRank;
        /// <summary>
        /// Whether the rank can be edited by hand. It is false in read-only mode and when the
        /// picked supervisor's rank is found in CrewRanks.
        /// </summary>
        private bool _isAreaSupervisorRankEnabled;
        /// <summary>
        /// Free-text rank name, used when the saved rank id does not match any entry in CrewRanks.
        /// </summary>
        private string _rank;

        /// <summary>
        /// Backing property for PPEWornLookup
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectItemWrapper<Lookup>> _ppeWornLookup;

        /// <summary>
        /// backing property for SelectedPpesWorn 
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _selectedPpesWorn;

        /// <summary>
        /// Flag to indicate if Other PPE text box is to be shown
        /// </summary>
        private bool _showOtherPPEWorn;

        /// <summary>
        /// Property for other PPE Worn
        /// </summary>
        private string _otherPPE;

        /// <summary>
        /// Accident event detail
        /// </summary>
        public AccidentEventDetailViewModel AccidentDetail
        {
            get
            {
                return _accidentDetail;
            }
            set
            {
                Set(() => AccidentDetail, ref _accidentDetail, value);
            }
        }

        /// <summary>
        /// gets or sets the value to indicate if the UI is in Readonly mode
        /// </summary>
        public bool IsReadOnlyMode
        {
            get
            {
                return _isReadOnlyMode;
            }
            set
            {
                // Set returns true only when the value actually changed, and the remove command's
                // CanExecute reads IsReadOnlyMode, so the command must be re-queried. The field is
                // checked instead of the property because reading RemovePpeWornCommand would
                // create the command just to notify it.
                if (Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value))
                {
                    if (_removePpeWornCommand != null)
                        RemovePpeWornCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Incident Common
        /// </summary>
        public IncidentCommon IncidentCommon
        {
            get
            {
                return _incidentCommon;
            }
            set
            {
                Set(() => IncidentCommon, ref _incidentCommon, value);
            }
        }

        /// <summary>
        /// Lookup for onduty/offduty
        /// </summary>
        public List<Lookup> AccidentDutyLookup
        {
            get
            {
                return _accidentDutyLookup;
            }
            set
            {
                Set(() => AccidentDutyLookup, ref _accidentDutyLookup, value);
            }
        }

        /// <summary>
        /// Lookup for deck/engine
        /// </summary>
        public List<Lookup> AccidentDeptLookup
        {
            get
            {
                return _accidentDeptLookup;
            }
            set
            {
                Set(() => AccidentDeptLookup, ref _accidentDeptLookup, value);
            }
        }

        /// <summary>
        /// Lookup for Injury type
        /// </summary>
        public List<Lookup> InjuryTypeLookup
        {
            get
            {
                return _injuryTypeLookup;
            }
            set
            {
                Set(() => InjuryTypeLookup, ref _injuryTypeLookup, value);
            }
        }

        /// <summary>
        /// Lookup for Accident type
        /// </summary>
        public List<Lookup> AccidentTypeLookup
        {
            get
            {
                return _accidentTypeLookup;
            }
            set
            {
                Set(() => AccidentTypeLookup, ref _accidentTypeLookup, value);
            }
        }

        /// <summary>
        /// Lookup for body area affected
        /// </summary>
        public List<Lookup> BodyAreasLookup
        {
            get
            {
                return _bodyAreasLookup;
            }
            set
            {
                Set(() => BodyAreasLookup, ref _bodyAreasLookup, value);
            }
        }

        /// <summary>
        /// lookup for crew
        /// </summary>
        public OnboardCrewScrollCollectionViewModel CrewLookup
        {
            get
            {
                return _crewLookup;
            }
            set
            {
                Set(() => CrewLookup, ref _crewLookup, value);
            }
        }

        public OnboardCrewSearchResponseViewModel SelectedCrewReportedTo
        {
            get
            {
                return _selectedCrewReportedTo;
            }
            set
            {
                // When the detail is loaded, a picked entry copies both CrewId and CrewTempId into
                // it and clearing the pick nulls both. If AccidentDetail is still null at this
                // point, the pick is kept here but not copied.
                if (Set(() => SelectedCrewReportedTo, ref _selectedCrewReportedTo, value))
                {
                    if (AccidentDetail != null)
                    {
                        if (value != null)
                        {
                            AccidentDetail.ReportedTo = value.CrewId;
                            AccidentDetail.ReportedToCrwIdTp = value.CrewTempId;
                        }
                        else
                        {
                            AccidentDetail.ReportedTo = null;
                            AccidentDetail.ReportedToCrwIdTp = null;
                        }
                    }
                }
            }
        }

        public string CrewReportedTo
        {
            get { return _crewReportedTo; }
            set
            {
                // Only ReportedToName is written here. Picking a crew entry does not clear this
                // name, and typing a name does not clear the picked entry.
                if (Set(() => CrewReportedTo, ref _crewReportedTo, value))
                {
                    if (AccidentDetail != null)
                    {
                        AccidentDetail.ReportedToName = value;
                    }
                }
            }
        }

        public OnboardCrewSearchResponseViewModel SelectedSupervisor
        {
            get
            {
                return _selectedSupervisor;
            }

            set
            {
                // OnSelectedSupervisorChanged writes the crew ids, then resets SelectedRank from
                // the supervisor's RankId and recomputes IsAreaSupervisorRankEnabled.
                if (Set(() => SelectedSupervisor, ref _selectedSupervisor, value))
                {
                    OnSelectedSupervisorChanged();
                }
            }
        }

        public string Supervisor
        {
            get { return _supervisor; }
            set
            {
                if (Set(() => Supervisor, ref _supervisor, value))
                {
                    OnSupervisorChanged();
                }
            }
        }

        public List<Lookup> CrewRanks
        {
            get
            {
                return _crewRanks;
            }
            set
            {
                Set(() => CrewRanks, ref _crewRanks, value);
            }
        }

        public Lookup SelectedRank
        {
            get
            {
                return _selectedRank;
            }
            set
            {
                // Propagates the rank Identifier (or null) to AreaSupervisorRank in the detail.
                if (Set(() => SelectedRank, ref _selectedRank, value))
                {
                    OnSelectedRankChanged();
                }
            }
        }

        /// <summary>
        /// Denote if the text box of Area supervisor rank is grayed out or not.
        /// </summary>
        public bool IsAreaSupervisorRankEnabled
        {
            get { return _isAreaSupervisorRankEnabled; }

            set
            {
                Set(() => IsAreaSupervisorRankEnabled, ref _isAreaSupervisorRankEnabled, value);
            }
        }

        /// <summary>
        /// Area supervisor's Rank
        /// </summary>
        public string Rank
        {
            get { return _rank; }
            set
            {
                // The typed rank text goes to AreaSupervisorRankName, separately from the rank id
                // that SelectedRank writes to AreaSupervisorRank.
                if (Set(() => Rank, ref _rank, value))
                {
                    if (AccidentDetail != null)
                    {
                        AccidentDetail.AreaSupervisorRankName = value;
                    }
                }
            }
        }
        /// <summary>
        /// Lookup for PPE Worn Will be a multiple pick list
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectItemWrapper<Lookup>> PPEWornLookup
        {
            get
            {
                return _ppeWornLookup;
            }
            set
            {
                Set(() => PPEWornLookup, ref _ppeWornLookup, value);
            }
        }

        /// <summary>
        /// Backing Property for SelectedPPEWorn
        /// </summary>
        public SpecialisedObservableCollection<Lookup> SelectedPpesWorn
        {
            get
            {
                return _selectedPpesWorn;
            }
            set
            {
                Set(() => SelectedPpesWorn, ref _selectedPpesWorn, value);
            }
        }

        /// <summary>
        /// Flag to denote if Other Text box for PPE is to be shown
        /// under PPEWorn
        /// </summary>
        public bool ShowOtherPPEWorn
        {
            get
            {
                return _showOtherPPEWorn;
            }
            set
            {
                Set(() => ShowOtherPPEWorn, ref _showOtherPPEWorn, value);
            }
        }

        /// <summary>
        /// Individual PPE Other
        /// </summary>
        public string OtherPPE
        {
            get
            {
                return _otherPPE;
            }
            set
            {
                if (Set(() => OtherPPE, ref _otherPPE, value))
                {
                }
            }
        }

        /// <summary>
        /// Command to remove Selected PPEWorn from list
        /// </summary>
        private RelayCommand<string> _removePpeWornCommand;

        /// <summary>
        /// Command to remove Selected PPE Worn from list
        /// </summary>
        public RelayCommand<string> RemovePpeWornCommand
        {
            // Created lazily on first read. CanRemoveSelectedPpeWorn makes it unavailable while
            // the screen is read-only.
            get { return _removePpeWornCommand ?? (_removePpeWornCommand = new RelayCommand<string>(RemoveSelectedPpeWorn, CanRemoveSelectedPpeWorn)); }
        }


        #region Constructor
        /// <summary>
        /// Constructor for  accident Overview View model
        /// </summary>
        public AccidentOverviewViewModel(INavigationContext navigationContext, string incidentId, bool isReadOnly, string vesselId, IncidentCommon incidentCommon, DateTime? incidentDate)
            : base(navigationContext)
        {
            // A bool message sent with this token reloads the event detail when its payload is
            // true. Cleanup unregisters with the same token and handler.
            Messenger.Default.Register<bool>(this, "RefreshEventDetails", RefreshEventDetails);
            _incidentId = incidentId;
            _vesselId = vesselId;
            _incidentDate = incidentDate;
            // Refresh(true) below forces this back to true, so the screen starts read-only
            // whatever was passed in.
            IsReadOnlyMode = isReadOnly;
            IncidentCommon = incidentCommon;
            // Must run before Refresh so that _isInitialLoad is already true when GetDropdownData
            // checks it, and so the validation rules exist before data loads.
            Initialise();
            Refresh(true);
        }

        /// <summary>
        /// Constructor for Accident Overview 
        /// </summary>
        public AccidentOverviewViewModel()
            : base(NavigationContext.DesignContext())
        {
            // Designer-only constructor that fills sample data only when running in design mode.
            // At runtime it loads nothing and registers no message handler.
            if (IsInDesignMode)
            {
                //Design mode create entity
                IsReadOnlyMode = true;
                AccidentDetail = new AccidentEventDetailViewModel(new AccidentEventDetail
                {
                    DutyStatusId = "INCMAN000003",
                    PaxStatusId = "INCMAN000005",
                    InjuryTypeId = "INCMAN000015",
                    AccidentTypeId = "INCMAN000053",
                    BodyAreaAffectedId = "INCMAN000200",
                    PPEWorn = "INCMAN003330"
                },
                    NavigationContext.DesignContext());
                AccidentDutyLookup = new List<Lookup>()
                {
                    new Lookup{Description = "On Duty", Identifier = "INCMAN000003"},
                    new Lookup{Description = "Off Duty", Identifier = "INCMAN000004"}
                };
                AccidentDeptLookup = new List<Lookup>()
                {
                    new Lookup{Description = "Deck", Identifier = "INCMAN000005"},
                    new Lookup{Description = "Engine", Identifier = "INCMAN000006"}
                };
                InjuryTypeLookup = new List<Lookup>()
                {
                    new Lookup{Description = "Loss of Limb", Identifier = "INCMAN000014"},
                    new Lookup{Description = "Fracture", Identifier = "INCMAN000015"}
                };
                AccidentTypeLookup = new List<Lookup>()
                {
                    new Lookup{Description = "Mooring", Identifier = "INCMAN000053"},
                    new Lookup{Description = "Electrical", Identifier = "INCMAN000054"}
                };
                BodyAreasLookup = new List<Lookup>()
                {
                    new Lookup{Description = "Head", Identifier = "INCMAN000200"},
                    new Lookup{Description = "Eye", Identifier = "INCMAN000201"}
                };
            }
        }

        /// <summary>
        /// Validates the view model data.
        /// </summary>
        /// <returns>
        /// Any validation errors to indicate if the view model data is valid.
        /// </returns>
        public override bool Validate()
        {
            // Defaults to valid so that a detail which has not loaded yet does not fail
            // validation. The detail is validated before base.Validate, so both sets of rules run
            // and report their errors even when one of them fails.
            bool isAccidentDetailValid = true;

            if (_accidentDetail != null)
            {
                isAccidentDetailValid = _accidentDetail.Validate();
            }

            return base.Validate() && isAccidentDetailValid;
        }
        /// <summary>
        /// Used to initialize the view model properties.
        /// </summary>
        private void Initialise()
        {
            // True makes GetDropdownData fetch the lookups. Save sets it to false, so refreshes
            // after a save keep the lists already loaded.
            _isInitialLoad = true;

            // Rule attached to SelectedCrewReportedTo that also reads CrewReportedTo, so either a
            // picked crew entry or a typed name satisfies it. An empty string result means valid.
            this.AddPropertyValidation(() => SelectedCrewReportedTo,
                () =>
                {
                    if (string.IsNullOrWhiteSpace(CrewReportedTo) && SelectedCrewReportedTo == null)
                        return "Reported to cannot be blank.";
                    return string.Empty;
                });
            this.AddPropertyValidation(() => SelectedSupervisor,
                () =>
                {
                    if (string.IsNullOrWhiteSpace(Supervisor) && SelectedSupervisor == null)
                        return "Supervisor cannot be blank.";
                    return string.Empty;
                });
            // Same pattern for rank: a picked rank or a typed rank name is enough.
            this.AddPropertyValidation(() => SelectedRank,
                () =>
                {
                    if (string.IsNullOrWhiteSpace(Rank) && SelectedRank == null)
                        return "Rank cannot be blank.";
                    return string.Empty;
                });
            // Other PPE text is required only while the "Other" PPE option is selected, which is
            // shown by ShowOtherPPEWorn.
            this.AddPropertyValidation(() => OtherPPE,
                () =>
                {
                    if (ShowOtherPPEWorn && string.IsNullOrWhiteSpace(OtherPPE))
                        return "Other PPE cannot be blank";
                    return string.Empty;
                });
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public void Refresh(bool refresh)
        {
            // A false argument does nothing, which is how an unsuccessful save passes through
            // AccidentDetail_SaveExecuted.
            if (refresh)
            {
                // Dirty state is cleared on both this view model and the navigation context before
                // reloading, so reloaded values are not treated as user edits.
                ClearIsDirty();
                if (NavigationContext != null)
                    NavigationContext.ClearIsDirty();
                // Each refresh returns the screen to read-only mode, which also re-queries the
                // remove command's CanExecute.
                IsReadOnlyMode = true;

                // Creates the crew lookup only on the first refresh, so the assignments below
                // always have a non-null CrewLookup.
                InitialiseCrewLookup();

                //only set required refresh to true if different vessel
                CrewLookup.RequiredRefresh = !String.Equals(CrewLookup.VesselId, _vesselId);

                CrewLookup.VesselId = _vesselId;

                // Drops the time part, so an incident logged at 14:30 queries crew as of midnight
                // that day. A null incident date passes through as null.
                CrewLookup.TransactionDate = _incidentDate.HasValue ? _incidentDate.Value.Date : _incidentDate;

                // Started without awaiting, so Refresh and the constructor return before any data
                // has arrived.
                var getTabDetails = GetTabDetails();
            }
        }
        /// <summary>
        /// Initialise crew lookup
        /// </summary>
        private void InitialiseCrewLookup()
        {
            // The lookup and its OnRefreshComplete subscription are made once, so repeated
            // refreshes do not attach SetDetailsOnRefresh more than once.
            if (CrewLookup == null)
            {
                // This busy count is released in SetDetailsOnRefresh, guarded by
                // _isCrewLookupBusy, when the first crew refresh completes.
                AddIsBusy();
                _isCrewLookupBusy = true;

                CrewLookup = new OnboardCrewScrollCollectionViewModel(NavigationContext, true);
                CrewLookup.OnRefreshComplete += SetDetailsOnRefresh;
            }
        }

        private void SetDetailsOnRefresh()
        {
            // Matching needs both the crew list and the loaded detail. GetEventDetail triggers the
            // crew refresh only after assigning AccidentDetail, which is what makes this condition
            // hold.
            if (!string.IsNullOrWhiteSpace(_incidentId) && CrewLookup != null && CrewLookup.Any() && AccidentDetail != null)
            {
                // Lookup order is CrewId, then CrewTempId, then the stored free-text name.
                // Example: if ReportedTo is "C1" but no crew has that id, while ReportedToCrwIdTp
                // "T9" matches an entry, that entry is selected.
                if (!string.IsNullOrWhiteSpace(AccidentDetail.ReportedTo) && CrewLookup.Any(x => x.CrewId == AccidentDetail.ReportedTo))
                {
                    SelectedCrewReportedTo = CrewLookup.FirstOrDefault(x => x.CrewId == AccidentDetail.ReportedTo);
                }
                else if (!string.IsNullOrWhiteSpace(AccidentDetail.ReportedToCrwIdTp) && CrewLookup.Any(x => x.CrewTempId == AccidentDetail.ReportedToCrwIdTp))
                {
                    SelectedCrewReportedTo = CrewLookup.FirstOrDefault(x => x.CrewTempId == AccidentDetail.ReportedToCrwIdTp);
                }
                else if (!string.IsNullOrWhiteSpace(AccidentDetail.ReportedToName))
                {
                    // Reached only when no crew entry matches either id, so the saved name is
                    // shown as typed text instead.
                    CrewReportedTo = AccidentDetail.ReportedToName;
                }

                // Uses the same id, temp id, then name order for the supervisor. Selecting a
                // supervisor here also resets SelectedRank from that crew member's RankId.
                if (!string.IsNullOrWhiteSpace(AccidentDetail.AreaSupervisor) && CrewLookup.Any(x => x.CrewId == AccidentDetail.AreaSupervisor))
                {
                    SelectedSupervisor = CrewLookup.FirstOrDefault(x => x.CrewId == AccidentDetail.AreaSupervisor);
                }
                else if (!string.IsNullOrWhiteSpace(AccidentDetail.AreaSupervisorCrwIdTp) && CrewLookup.Any(x => x.CrewTempId == AccidentDetail.AreaSupervisorCrwIdTp))
                {
                    SelectedSupervisor = CrewLookup.FirstOrDefault(x => x.CrewTempId == AccidentDetail.AreaSupervisorCrwIdTp);
                }
                else if (!string.IsNullOrWhiteSpace(AccidentDetail.AreaSupervisorName))
                {
                    Supervisor = AccidentDetail.AreaSupervisorName;
                }
            }

            // Reset so that later GetEventDetail calls do not reload the crew again until a
            // refresh with a different vessel sets this flag.
            if (CrewLookup != null)
                CrewLookup.RequiredRefresh = false;

            // Releases the busy count taken in InitialiseCrewLookup exactly once; later crew
            // refreshes find the flag false.
            if (_isCrewLookupBusy)
            {
                RemoveIsBusy();
                _isCrewLookupBusy = false;
            }

            // Called after the setters above have written crew ids and names into the detail, so
            // the detail sees those values when its starting state is recorded.
            if (_accidentDetail != null)
                _accidentDetail.SetStartMarkDirty();
        }
        /// <summary>
        /// Gets the data for the tab.
        /// </summary>
        /// <returns></returns>
        private async Task GetTabDetails()
        {
            // Paired with RemoveIsBusy in the finally block, so the busy count drops even if a
            // load throws.
            AddIsBusy();

            // Cancels any load still running and issues a fresh token for the lookups and ranks.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Lookups and ranks must finish first, because GetEventDetail matches the saved
                // rank against CrewRanks and the saved PPE against PPEWornLookup.
                await Task.WhenAll(GetDropdownData(cancelToken), GetCrewRanks(cancelToken));

                //The event details should be retrieved at the end
                await this.GetEventDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Handler for the "RefreshEventDetails" message. It reloads only the event detail, not the
        /// lookups or ranks.
        /// </summary>
        private void RefreshEventDetails(bool refresh)
        {
            if (refresh)
            {
                var getEventDetails = GetEventDetail();
            }
        }
        /// <summary>
        /// Gets the event detail.
        /// </summary>
        /// <returns></returns>
        private async Task GetEventDetail()
        {
            AddIsBusy();

            // Replacing the token cancels any earlier fetch that is still running, for example
            // when a refresh message arrives mid-load. The cancelled call then ends with a null
            // entity and leaves the current detail as it is.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            AccidentEventDetail entity = null;

            try
            {
                // With no incident id the entity stays null, so only the crew refresh, the
                // rank-enabled check and the PPE restore below run.
                if (!string.IsNullOrWhiteSpace(_incidentId))
                {
                    entity = await VMService.DataService.VesselHazoccService.GetAccidentEventDetails(_incidentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (entity != null)
            {
                // A fresh wrapper is built for each load. Its change notifications are forwarded
                // to the wrapper hook, and a successful save re-runs Refresh.
                AccidentDetail = new AccidentEventDetailViewModel(entity, NavigationContext, _vesselId, _incidentCommon, false);
                AccidentDetail.PropertyChanged += AccidentDetail_PropertyChanged;
                AccidentDetail.SaveExecuted += AccidentDetail_SaveExecuted;

                // A saved rank id found in CrewRanks becomes SelectedRank, which writes the id
                // back to the detail; otherwise the saved rank name is shown as free text.
                if (CrewRanks != null && !string.IsNullOrWhiteSpace(entity.AreaSupervisorRank) && CrewRanks.Any(x => x.Identifier == entity.AreaSupervisorRank))
                {
                    SelectedRank = CrewRanks.FirstOrDefault(x => x.Identifier == entity.AreaSupervisorRank);
                }
                else
                {
                    Rank = entity.AreaSupervisorRankName;
                }
                // Called after the rank has been written into the new detail, so that value is
                // part of the detail's starting state.
                AccidentDetail.SetStartMarkDirty();
            }
            // Runs after AccidentDetail is set, so the SetDetailsOnRefresh handler can match the
            // saved crew ids against the new detail.
            if (CrewLookup != null && CrewLookup.RequiredRefresh)
            {
                CrewLookup.Refresh();
            }
            CheckAreaSupervisorRankEnability();

            // Restores the PPE checkboxes by marking each lookup item whose Identifier equals a
            // saved attribute's IadId. Nothing is restored when the lookup or the saved list is
            // empty.
            if (PPEWornLookup != null && PPEWornLookup.Any() && AccidentDetail != null && AccidentDetail.Entity != null
                && AccidentDetail.Entity.PpesWorn != null && AccidentDetail.Entity.PpesWorn.Any())
            {
                foreach (var ppeWorn in AccidentDetail.Entity.PpesWorn)
                {
                    var selectedPPEWorn = PPEWornLookup.FirstOrDefault(x => x.Item.Identifier == ppeWorn.IadId);

                    if (selectedPPEWorn != null)
                    {
                        selectedPPEWorn.SetSelectItem();
                    }

                    // Example: a saved "Other" entry with Remarks "gloves" sets ShowOtherPPEWorn
                    // to true and OtherPPE to "gloves".
                    if (ppeWorn.IadId == EnumsHelper.GetKeyValue(PPEWorn.OtherPPE))
                    {
                        ShowOtherPPEWorn = true;
                        OtherPPE = ppeWorn.Remarks;
                    }
                }

                // Rebuilds SelectedPpesWorn and the selected count once, after all saved items
                // have been marked.
                SetNumberOfPpesWornSelected();
            }

        }

        private void AccidentDetail_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // Only a true result reloads the whole tab.
            if (eventArgs != null && eventArgs.Data)
            {
                Refresh(eventArgs.Data);
            }
        }

        private void AccidentDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any change inside the detail is forwarded through the wrapper's OnPropertyChanged
            // hook.
            RaisePropertyChange();
        }
        #region DropdownData
        /// <summary>
        /// Gets the drop down data.
        /// </summary>
        /// <returns></returns>
        private async Task GetDropdownData(CancellationToken token)
        {
            // Lookups are loaded once per instance until Save clears _isInitialLoad. A cancelled
            // or empty result leaves all lists unset.
            if (_isInitialLoad)
            {
                var lookupCodes = new List<HazOccStatCodes>()
                {
                    HazOccStatCodes.InjuryDutyStat,
                    HazOccStatCodes.InjuryDepartment,
                    HazOccStatCodes.InjuryType,
                    HazOccStatCodes.AccidentType,
                    HazOccStatCodes.BodyArea,
                    HazOccStatCodes.PPE
                };

                List<Lookup> result = null;

                try
                {
                    // One service call returns all six lookup groups, which are then split by
                    // LookupCode.
                    result = await VMService.DataService.VesselHazoccService.GetHazOccStatLookup(lookupCodes, token);
                }
                catch (OperationCanceledException)
                {
                }

                if (result != null && result.Any())
                {
                    // Each list keeps only the rows whose LookupCode equals the key of its
                    // HazOccStatCodes value.
                    AccidentDutyLookup = new List<Lookup>(result.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.InjuryDutyStat)));
                    AccidentDeptLookup = new List<Lookup>(result.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.InjuryDepartment)));
                    InjuryTypeLookup = new List<Lookup>(result.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.InjuryType)));
                    AccidentTypeLookup = new List<Lookup>(result.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.AccidentType)));
                    BodyAreasLookup = new List<Lookup>(result.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.BodyArea)));
                    var ppeWornLookup = new List<Lookup>(result.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.PPE)));

                    if (ppeWornLookup != null && ppeWornLookup.Any())
                    {
                        // Each PPE option starts unselected, and its OnSelected callback
                        // recomputes the selected list, the count and the "Other" box.
                        PPEWornLookup = new SpecialisedObservableCollection<MultiSelectItemWrapper<Lookup>>(NavigationContext, ppeWornLookup.Select(x => new MultiSelectItemWrapper<Lookup>
                        {
                            IsSelected = false,
                            Item = x,
                            OnSelected = SetNumberOfPpesWornSelected
                        }));
                    }
                }
            }
        }

        private void SetNumberOfPpesWornSelected()
        {
            // Created on first use so the Clear and AddRange below always have a target.
            if (SelectedPpesWorn == null)
            {
                SelectedPpesWorn = new SpecialisedObservableCollection<Lookup>(NavigationContext);
            }

            if (PPEWornLookup != null)
            {
                // Reset to zero first, then set to the real count further down once the selected
                // list has been rebuilt.
                PPEWornLookup.SelectedItemCount = 0;

                // Showing the "Other" box follows its checkbox. Unticking it also clears OtherPPE,
                // so neither the validation rule nor Save keeps stale remarks.
                if (PPEWornLookup.Any(x => x.IsSelected && x.Item.Identifier == EnumsHelper.GetKeyValue(PPEWorn.OtherPPE)))
                {
                    ShowOtherPPEWorn = true;
                }
                else
                {
                    ShowOtherPPEWorn = false;
                    OtherPPE = null;
                }

                if (SelectedPpesWorn != null)
                {
                    // Refilled from the lookup on every call, so SelectedPpesWorn follows the
                    // lookup order and never holds duplicates.
                    SelectedPpesWorn.Clear();
                    SelectedPpesWorn.AddRange(PPEWornLookup.Where(x => x.IsSelected).Select(x => x.Item));
                }

                PPEWornLookup.SelectedItemCount = PPEWornLookup.Count(x => x.IsSelected);

                if (SelectedPpesWorn != null && SelectedPpesWorn.Any())
                {
                    // PPEWorn holds one identifier: it is kept while it is still selected and
                    // otherwise replaced by the first selection. Example: PPEWorn "A" with B and C
                    // now selected becomes B. This path reads AccidentDetail directly, so it
                    // expects the detail to be loaded.
                    if (string.IsNullOrWhiteSpace(AccidentDetail.PPEWorn) || (!string.IsNullOrWhiteSpace(AccidentDetail.PPEWorn) && !SelectedPpesWorn.Any(x => x.Identifier == AccidentDetail.PPEWorn)))
                        AccidentDetail.PPEWorn = SelectedPpesWorn.FirstOrDefault().Identifier;
                }

                // Lets the wrapper know that the PPE state changed.
                RaisePropertyChange();
            }
        }

        /// <summary>
        /// Gets crew ranks for hazard victim crew
        /// </summary>
        /// <param name="token">cancellation token</param>
        /// <returns></returns>
        private async Task GetCrewRanks(CancellationToken token)
        {
            try
            {
                // A blank vessel id skips the call and leaves CrewRanks as it was; a cancelled
                // call is swallowed in the same way.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    CrewRanks = await VMService.DataService.VesselServiceCoreAPI.GetVesselCrewRanksForHazOcc(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Task is Cancelled, Nothing should be performed here
            }
        }
        #endregion

        /// <summary>
        /// Raises the propert changed event on the wrapper.
        /// </summary>
        private void RaisePropertyChange()
        {
            // The hook is optional, and Cleanup sets it back to null.
            if (OnPropertyChanged != null)
            {
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Create the object in the DB if does not exists or update otherwise.
        /// </summary>
        public async Task Save()
        {
            // The PPE sync runs when something is selected, or when the entity already has PPE
            // entries that may now need marking as deleted.
            if (SelectedPpesWorn != null && (SelectedPpesWorn.Any() || AccidentDetail.Entity.PpesWorn != null))
            {
                if (AccidentDetail.Entity.PpesWorn == null)
                    AccidentDetail.Entity.PpesWorn = new List<HazoccAttributeDetail>();
                // Adds an entry for each newly ticked PPE with AttributeBitValue true. An existing
                // "Other" entry only has its remarks refreshed, and other existing entries are
                // left unchanged.
                foreach (var ppeWorn in SelectedPpesWorn)
                {
                    var existingPpeWorn = AccidentDetail.Entity.PpesWorn.FirstOrDefault(s => s.IadId == ppeWorn.Identifier);
                    if (existingPpeWorn == null)
                    {
                        var selectedSymptom = new HazoccAttributeDetail
                        {
                            IadId = ppeWorn.Identifier,
                            AttributeBitValue = true,
                            Remarks = (ppeWorn.Identifier == EnumsHelper.GetKeyValue(PPEWorn.OtherPPE) ? OtherPPE : null)
                        };
                        AccidentDetail.Entity.PpesWorn.Add(selectedSymptom);
                    }
                    else if (ppeWorn.Identifier == EnumsHelper.GetKeyValue(PPEWorn.OtherPPE))
                    {
                        existingPpeWorn.Remarks = OtherPPE;
                    }

                }
                // Only entries with an IhaId, meaning ones already stored, whose IadId is no
                // longer ticked are marked deleted. Example: stored A and B with only B ticked
                // marks A with AttributeBitValue false and IsDeleted true.
                var deletedPpes = AccidentDetail.Entity.PpesWorn.Where(x => !string.IsNullOrWhiteSpace(x.IhaId) && !SelectedPpesWorn.Select(y => y.Identifier).Contains(x.IadId));

                if (deletedPpes != null && deletedPpes.Any())
                {
                    deletedPpes.ToList().ForEach(x =>
                    {
                        x.AttributeBitValue = false;
                        x.IsDeleted = true;
                    });
                }

            }
            // From now on Refresh keeps the dropdown lookups already loaded instead of fetching
            // them again.
            _isInitialLoad = false;

            AddIsBusy();

            try
            {
                // The detail's Save raises SaveExecuted, which reaches AccidentDetail_SaveExecuted
                // and, on success, Refresh.
                await AccidentDetail.Save();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Copies the typed supervisor name into the detail when one is loaded.
        /// </summary>
        private void OnSupervisorChanged()
        {
            if (AccidentDetail != null)
            {
                AccidentDetail.AreaSupervisorName = _supervisor;
            }
        }

        /// <summary>
        /// Writes both the crew id and the temp id, then derives the rank and its editability from
        /// the newly picked supervisor.
        /// </summary>
        private void OnSelectedSupervisorChanged()
        {
            if (AccidentDetail != null)
            {
                if (_selectedSupervisor != null)
                {
                    AccidentDetail.AreaSupervisor = _selectedSupervisor.CrewId;
                    AccidentDetail.AreaSupervisorCrwIdTp = _selectedSupervisor.CrewTempId;
                }
                else
                {
                    AccidentDetail.AreaSupervisor = null;
                    AccidentDetail.AreaSupervisorCrwIdTp = null;
                }
            }
            SetSelectedRank();
            CheckAreaSupervisorRankEnability();
        }

        private void SetSelectedRank()
        {
            // Picks the CrewRanks entry whose Identifier equals the supervisor's RankId. Otherwise
            // the result is null, which clears AreaSupervisorRank through OnSelectedRankChanged.
            SelectedRank = _selectedSupervisor != null && CrewRanks != null && CrewRanks.Any(rank => rank.Identifier == _selectedSupervisor.RankId) ?
                CrewRanks.FirstOrDefault(rank => rank.Identifier == _selectedSupervisor.RankId) : null;
        }

        private void OnSelectedRankChanged()
        {
            if (AccidentDetail != null)
            {
                AccidentDetail.AreaSupervisorRank = _selectedRank != null ? _selectedRank.Identifier : null;
            }
        }

        /// <summary>
        /// Check the rank is noneditable or not.
        /// </summary>
        public void CheckAreaSupervisorRankEnability()
        {
            // Example: a picked supervisor whose RankId is in CrewRanks locks the rank box; a
            // typed supervisor name leaves it editable unless the screen is read-only.
            IsAreaSupervisorRankEnabled = !IsReadOnlyMode && !IsSupervisorsRankInCrewRanks();
        }

        /// <summary>
        /// Check the rank is already added in vessel crew.
        /// </summary>
        /// <returns></returns>
        private bool IsSupervisorsRankInCrewRanks()
        {
            // True only when a supervisor is picked, has a non-blank RankId and that id appears in
            // the loaded ranks.
            return _selectedSupervisor != null && !string.IsNullOrWhiteSpace(_selectedSupervisor.RankId) && _crewRanks != null && _crewRanks.Any(rank => rank.Identifier == _selectedSupervisor.RankId);
        }

        private bool CanRemoveSelectedPpeWorn(string symptomId)
        {
            // The PPE id argument is ignored, so availability depends only on read-only mode.
            return !IsReadOnlyMode;
        }

        /// <summary>
        /// Remove the selcted symptom from the list
        /// </summary>
        private void RemoveSelectedPpeWorn(string symptomId)
        {
            if (PPEWornLookup != null && PPEWornLookup.Any())
            {
                // Unticks the matching option, or does nothing when the id is not in the lookup.
                var selectedPPEWorn = PPEWornLookup.FirstOrDefault(x => x.Item != null && x.Item.Identifier == symptomId);
                if (selectedPPEWorn != null)
                    selectedPPEWorn.IsSelected = false;

                // PPEWorn is cleared only when no option remains ticked; otherwise its current
                // value is kept.
                AccidentDetail.PPEWorn = PPEWornLookup.All(x => !x.IsSelected) ? null : AccidentDetail.PPEWorn;
            }
        }

        /// <summary>
        /// Cleanup this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Must use the same token and handler as the registration in the constructor.
            Messenger.Default.Unregister<bool>(this, "RefreshEventDetails", RefreshEventDetails);

            if (OnPropertyChanged != null)
            {
                OnPropertyChanged = null;
            }

            if (_accidentDetail != null)
            {
                // The detail is cleaned up before the reference is dropped.
                _accidentDetail.Cleanup();
                _accidentDetail = null;
            }

            if (_accidentDutyLookup != null)
            {
                _accidentDutyLookup.Clear();
                _accidentDutyLookup = null;
            }

            if (_accidentDeptLookup != null)
            {
                _accidentDeptLookup.Clear();
                _accidentDeptLookup = null;
            }

            if (_injuryTypeLookup != null)
            {
                _injuryTypeLookup.Clear();
                _injuryTypeLookup = null;
            }

            if (_accidentTypeLookup != null)
            {
                _accidentTypeLookup.Clear();
                _accidentTypeLookup = null;
            }

            if (_bodyAreasLookup != null)
            {
                _bodyAreasLookup.Clear();
                _bodyAreasLookup = null;
            }

            if (_ppeWornLookup != null)
            {
                _ppeWornLookup.Clear();
                _ppeWornLookup = null;
            }

            if (_crewLookup != null)
            {
                // The crew lookup is cleaned up as well, not just cleared.
                _crewLookup.Cleanup();
                _crewLookup = null;
            }

            if (_crewRanks != null)
            {
                _crewRanks.Clear();
                _crewRanks = null;
            }

            if (_selectedCrewReportedTo != null)
            {
                _selectedCrewReportedTo = null;
            }

            if (_selectedSupervisor != null)
            {
                _selectedSupervisor = null;
            }

            if (_selectedRank != null)
            {
                _selectedRank = null;
            }

            if (_selectedPpesWorn != null)
            {
                _selectedPpesWorn.Cleanup();
                _selectedPpesWorn = null;
            }

            // Dropped here, so a later read of RemovePpeWornCommand would create a new command.
            _removePpeWornCommand = null;

            // The base cleanup runs last, after this class's own state has been released.
            base.Cleanup();
        }

        #endregion
    }
}
