/*
 * Wraps one vessel's dashboard response entity as bindable properties and builds a set of
 * clickable tiles from it. Entity-backed properties read and write the wrapped entity, and they
 * raise a change notification even when the value is unchanged; the other properties keep their
 * values in fields. The constructor runs OnCreated and then OnInitialised, which copies the
 * entity's counts into LandingPageDetails tiles. Every tile shares one parameter dictionary and
 * sends clicks through ActionMethod to the ActionCommandMethod delegate. SetArrowsPointers maps a
 * clicked tile to the open-arrow flags, HideAllArrows resets them, SetGraphPlotting sizes a
 * four-step chart axis, and Cleanup releases the tiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeHazOccDashboardResponseViewModel : BaseEntityWrapper<OfficeHazoccDashboardResponse>
    {
        #region Common

        /// <summary>
        /// OfficeHazOccDashboardResponseViewModel constructor.
        /// </summary>
        public OfficeHazOccDashboardResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OfficeHazoccDashboardResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, which reads the wrapped entity's values and
            // builds every tile. Tiles copy their counts at this point and don't follow later
            // property changes, so values meant to appear in them must already be set.
            OnCreated();
            OnInitialised();
        }

        #endregion

        #region EntityProperties

        /// <summary>
        /// Gets or sets VesselId
        /// </summary>
        public string VesselId
        {
            // Returns null when no entity is wrapped, so bindings get an empty value instead of an
            // exception.
            get => Entity?.VesselId;
            set
            {
                // With no entity the assignment is dropped silently: no hook runs, nothing is
                // marked and no notification is raised.
                if (Entity == null) return;

                // The changing hook receives the value by reference and may replace it before the
                // comparison, so what gets stored is whatever the hook leaves.
                OnVesselIdChanging(ref value);
                // Object.Equals copes with null on either side; assigning an equal string again
                // skips both the conditional dirty call and the changed hook.
                if (!Equals(Entity.VesselId, value))
                {
                    // VesselId is copied into the shared parameter dictionary only in
                    // OnInitialised, so a later change here leaves the dictionary's VesselId entry
                    // holding the old value.
                    Entity.VesselId = value;

                    // Runs only on an actual change and before the changed hook, so the hook sees
                    // the wrapper after this call.
                    AddConditionalIsDirty();
                    OnVesselIdChanged();
                }

                // Raised even when the value was unchanged, so every assignment made while an
                // entity is wrapped notifies listeners.
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Gets or sets VesselName
        /// </summary>
        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity == null) return;

                OnVesselNameChanging(ref value);
                if (!Equals(Entity.VesselName, value))
                {
                    // As with VesselId, the dictionary keeps the VesselName captured at
                    // initialisation.
                    Entity.VesselName = value;

                    AddConditionalIsDirty();
                    OnVesselNameChanged();
                }

                RaisePropertyChanged(() => VesselName);
            }
        }

        /// <summary>
        /// Gets or sets VesselDescription
        /// </summary>
        public string VesselDescription
        {
            get => Entity?.VesselDescription;
            set
            {
                if (Entity == null) return;

                OnVesselDescriptionChanging(ref value);
                if (!Equals(Entity.VesselDescription, value))
                {
                    Entity.VesselDescription = value;

                    AddConditionalIsDirty();
                    OnVesselDescriptionChanged();
                }

                RaisePropertyChanged(() => VesselDescription);
            }
        }

        /// <summary>
        /// Gets or sets VesselBuiltDate
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            get => Entity?.VesselBuiltDate;
            set
            {
                if (Entity == null) return;

                OnVesselBuiltDateChanging(ref value);
                if (!Equals(Entity.VesselBuiltDate, value))
                {
                    // VesselAge is derived from this date once, in OnInitialised; this setter
                    // doesn't recompute it itself.
                    Entity.VesselBuiltDate = value;

                    AddConditionalIsDirty();
                    OnVesselBuiltDateChanged();
                }

                RaisePropertyChanged(() => VesselBuiltDate);
            }
        }

        /// <summary>
        /// Gets or sets LtifCount
        /// </summary>
        public decimal LtifCount
        {
            // Falls back to 0 when no entity is wrapped, so a missing entity and a zero count read
            // the same.
            get => Entity?.LtifCount ?? 0;
            set
            {
                if (Entity == null) return;

                OnLtifCountChanging(ref value);
                if (!Equals(Entity.LtifCount, value))
                {
                    Entity.LtifCount = value;

                    AddConditionalIsDirty();
                    OnLtifCountChanged();
                }

                RaisePropertyChanged(() => LtifCount);
            }
        }

        /// <summary>
        /// Gets or sets TrcfCount
        /// </summary>
        public decimal TrcfCount
        {
            get => Entity?.TrcfCount ?? 0;
            set
            {
                if (Entity == null) return;

                OnTrcfCountChanging(ref value);
                if (!Equals(Entity.TrcfCount, value))
                {
                    Entity.TrcfCount = value;

                    AddConditionalIsDirty();
                    OnTrcfCountChanged();
                }

                RaisePropertyChanged(() => TrcfCount);
            }
        }

        /// <summary>
        /// Gets or sets MexpHrs
        /// </summary>
        public decimal MexpHrs
        {
            get => Entity?.MexpHrs ?? 0;
            set
            {
                if (Entity == null) return;

                OnMexpHrsChanging(ref value);
                if (!Equals(Entity.MexpHrs, value))
                {
                    // MexpHrsDetails took a double copy of this value during initialisation, so a
                    // change here doesn't update that tile.
                    Entity.MexpHrs = value;

                    AddConditionalIsDirty();
                    OnMexpHrsChanged();
                }

                RaisePropertyChanged(() => MexpHrs);
            }
        }

        /// <summary>
        /// Gets or sets NearMissCount
        /// </summary>
        public int NearMissCount
        {
            // NearMissDetails copied this count into its ValueData at initialisation; the tile
            // keeps that number afterwards.
            get => Entity?.NearMissCount ?? 0;
            set
            {
                if (Entity == null) return;

                OnNearMissCountChanging(ref value);
                if (!Equals(Entity.NearMissCount, value))
                {
                    Entity.NearMissCount = value;

                    AddConditionalIsDirty();
                    OnNearMissCountChanged();
                }

                RaisePropertyChanged(() => NearMissCount);
            }
        }

        /// <summary>
        /// Gets or sets UnsafeActCount
        /// </summary>
        public int UnsafeActCount
        {
            get => Entity?.UnsafeActCount ?? 0;
            set
            {
                if (Entity == null) return;

                OnUnsafeActCountChanging(ref value);
                if (!Equals(Entity.UnsafeActCount, value))
                {
                    Entity.UnsafeActCount = value;

                    AddConditionalIsDirty();
                    OnUnsafeActCountChanged();
                }

                RaisePropertyChanged(() => UnsafeActCount);
            }
        }

        /// <summary>
        /// Gets or sets SafeActConditionCount
        /// </summary>
        public int SafeActConditionCount
        {
            // Feeds the Positive Observations tile, while UnSafeCondtionCount feeds Unsafe
            // Conditions.
            get => Entity?.SafeActConditionCount ?? 0;
            set
            {
                if (Entity == null) return;

                OnSafeActConditionCountChanging(ref value);
                if (!Equals(Entity.SafeActConditionCount, value))
                {
                    Entity.SafeActConditionCount = value;

                    AddConditionalIsDirty();
                    OnSafeActConditionCountChanged();
                }

                RaisePropertyChanged(() => SafeActConditionCount);
            }
        }

        /// <summary>
        /// Gets or sets MyReviewsCount
        /// </summary>
        public int MyReviewsCount
        {
            // Copied into MyReviewsObj's ValueData when the tiles are built.
            get => Entity?.MyReviewsCount ?? 0;
            set
            {
                if (Entity == null) return;

                OnMyReviewsCountChanging(ref value);
                if (!Equals(Entity.MyReviewsCount, value))
                {
                    Entity.MyReviewsCount = value;

                    AddConditionalIsDirty();
                    OnMyReviewsCountChanged();
                }

                RaisePropertyChanged(() => MyReviewsCount);
            }
        }

        /// <summary>
        /// Gets or sets PendingActionsCount
        /// </summary>
        public int PendingActionsCount
        {
            // Copied into PendingActionsObj's ValueData when the tiles are built.
            get => Entity?.PendingActionsCount ?? 0;
            set
            {
                if (Entity == null) return;

                OnPendingActionsCountChanging(ref value);
                if (!Equals(Entity.PendingActionsCount, value))
                {
                    Entity.PendingActionsCount = value;

                    AddConditionalIsDirty();
                    OnPendingActionsCountChanged();
                }

                RaisePropertyChanged(() => PendingActionsCount);
            }
        }

        /// <summary>
        /// Gets or sets NearMissSummary
        /// </summary>
        public ObsNMMonthSummary NearMissSummary
        {
            get => Entity?.NearMissSummary;
            set
            {
                if (Entity == null) return;

                OnNearMissSummaryChanging(ref value);
                if (!Equals(Entity.NearMissSummary, value))
                {
                    // The monthly totals of this summary, together with UnSafeSummary and
                    // SafeSummary, drive SetGraphPlotting; the axis changes only when that method
                    // is called again.
                    Entity.NearMissSummary = value;

                    AddConditionalIsDirty();
                    OnNearMissSummaryChanged();
                }

                RaisePropertyChanged(() => NearMissSummary);
            }
        }

        /// <summary>
        /// Gets or sets UnSafeSummary
        /// </summary>
        public ObsNMMonthSummary UnSafeSummary
        {
            get => Entity?.UnSafeSummary;
            set
            {
                if (Entity == null) return;

                OnUnSafeSummaryChanging(ref value);
                if (!Equals(Entity.UnSafeSummary, value))
                {
                    Entity.UnSafeSummary = value;

                    AddConditionalIsDirty();
                    OnUnSafeSummaryChanged();
                }

                RaisePropertyChanged(() => UnSafeSummary);
            }
        }

        /// <summary>
        /// Gets or sets SafeSummary
        /// </summary>
        public ObsNMMonthSummary SafeSummary
        {
            get => Entity?.SafeSummary;
            set
            {
                if (Entity == null) return;

                OnSafeSummaryChanging(ref value);
                if (!Equals(Entity.SafeSummary, value))
                {
                    Entity.SafeSummary = value;

                    AddConditionalIsDirty();
                    OnSafeSummaryChanged();
                }

                RaisePropertyChanged(() => SafeSummary);
            }
        }

        /// <summary>
        /// Gets or sets LtiCount
        /// </summary>
        public int LtiCount
        {
            get => Entity?.LtiCount ?? 0;
            set
            {
                if (Entity == null) return;

                OnLtiCountChanging(ref value);
                if (!Equals(Entity.LtiCount, value))
                {
                    // LTIDetails isn't built from this count; that tile takes its value from the
                    // matching row of the entity's open accident details.
                    Entity.LtiCount = value;

                    AddConditionalIsDirty();
                    OnLtiCountChanged();
                }

                RaisePropertyChanged(() => LtiCount);
            }
        }

        /// <summary>
        /// Gets or sets TrcCount
        /// </summary>
        public int TrcCount
        {
            get => Entity?.TrcCount ?? 0;
            set
            {
                if (Entity == null) return;

                OnTrcCountChanging(ref value);
                if (!Equals(Entity.TrcCount, value))
                {
                    // Likewise TRCDetails comes from the open accident row whose short code
                    // matches TRC, not from this count.
                    Entity.TrcCount = value;

                    AddConditionalIsDirty();
                    OnTrcCountChanged();
                }

                RaisePropertyChanged(() => TrcCount);
            }
        }

        /// <summary>
        /// Gets or sets UnSafeCondtionCount
        /// </summary>
        public int UnSafeCondtionCount
        {
            get => Entity?.UnSafeCondtionCount ?? 0;
            set
            {
                if (Entity == null) return;

                OnUnSafeCondtionCountChanging(ref value);
                if (!Equals(Entity.UnSafeCondtionCount, value))
                {
                    Entity.UnSafeCondtionCount = value;

                    AddConditionalIsDirty();
                    OnUnSafeCondtionCountChanged();
                }

                RaisePropertyChanged(() => UnSafeCondtionCount);
            }
        }

        /// <summary>
        /// Gets or sets OpenItemsCount
        /// </summary>
        public int OpenItemsCount
        {
            get => Entity?.OpenItemsCount ?? 0;
            set
            {
                if (Entity == null) return;

                OnOpenItemsCountChanging(ref value);
                if (!Equals(Entity.OpenItemsCount, value))
                {
                    // Copied into the Open Reports tile's ValueData at initialisation.
                    Entity.OpenItemsCount = value;

                    AddConditionalIsDirty();
                    OnOpenItemsCountChanged();
                }

                RaisePropertyChanged(() => OpenItemsCount);
            }
        }

        /// <summary>
        /// Gets or sets CrewFatalityMedicalCount
        /// </summary>
        public int CrewFatalityMedicalCount
        {
            get => Entity?.CrewFatalityMedicalCount ?? 0;
            set
            {
                if (Entity == null) return;

                OnCrewFatalityMedicalCountChanging(ref value);
                if (!Equals(Entity.CrewFatalityMedicalCount, value))
                {
                    // Copied into CrewMedicalFatality's ValueData at initialisation.
                    Entity.CrewFatalityMedicalCount = value;

                    AddConditionalIsDirty();
                    OnCrewFatalityMedicalCountChanged();
                }

                RaisePropertyChanged(() => CrewFatalityMedicalCount);
            }
        }

        /// <summary>
        /// Gets or sets WelnerenId
        /// </summary>
        public string WelnerenId
        {
            get => Entity?.WelnerenId;
            set
            {
                if (Entity == null) return;

                OnWelnerenIdChanging(ref value);
                if (!Equals(Entity.WelnerenId, value))
                {
                    Entity.WelnerenId = value;

                    AddConditionalIsDirty();
                    OnWelnerenIdChanged();
                }

                RaisePropertyChanged(() => WelnerenId);
            }
        }

        /// <summary>
        /// Gets or sets ManagementStartDate
        /// </summary>
        public DateTime? ManagementStartDate
        {
            get => Entity?.ManagementStartDate;
            set
            {
                if (Entity == null) return;

                OnManagementStartDateChanging(ref value);
                if (!Equals(Entity.ManagementStartDate, value))
                {
                    Entity.ManagementStartDate = value;

                    AddConditionalIsDirty();
                    OnManagementStartDateChanged();
                }

                RaisePropertyChanged(() => ManagementStartDate);
            }
        }

        /// <summary>
        /// Gets or sets ManagementEndDate
        /// </summary>
        public DateTime? ManagementEndDate
        {
            get => Entity?.ManagementEndDate;
            set
            {
                if (Entity == null) return;

                OnManagementEndDateChanging(ref value);
                if (!Equals(Entity.ManagementEndDate, value))
                {
                    Entity.ManagementEndDate = value;

                    AddConditionalIsDirty();
                    OnManagementEndDateChanged();
                }

                RaisePropertyChanged(() => ManagementEndDate);
            }
        }

        /// <summary>
        /// Gets or sets HasVesselLeftManagement
        /// </summary>
        public bool HasVesselLeftManagement
        {
            // Reads false when no entity is wrapped.
            get => Entity?.HasVesselLeftManagement ?? false;
            set
            {
                if (Entity == null) return;

                OnHasVesselLeftManagementChanging(ref value);
                if (!Equals(Entity.HasVesselLeftManagement, value))
                {
                    Entity.HasVesselLeftManagement = value;

                    AddConditionalIsDirty();
                    OnHasVesselLeftManagementChanged();
                }

                RaisePropertyChanged(() => HasVesselLeftManagement);
            }
        }

        /// <summary>
        /// Gets or sets MaxValue
        /// </summary>

        private int _maxValue;
        /// <summary>
        /// Top of the chart axis. SetGraphPlotting resets it to 20 and, when a monthly count
        /// exceeds that, rounds it up to a multiple of four.
        /// </summary>
        public int MaxValue
        {
            get => _maxValue;
            set => Set(() => MaxValue, ref _maxValue, value);
        }

        /// <summary>
        /// Gets or sets MajorStep
        /// </summary>

        private int _majorStep;
        /// <summary>
        /// Axis step size. After SetGraphPlotting, MaxValue equals four steps: 5 and 20 by default.
        /// </summary>
        public int MajorStep
        {
            get => _majorStep;
            set => Set(() => MajorStep, ref _majorStep, value);
        }

        /// <summary>
        /// Gets or sets IsIncidentTypeOpened
        /// </summary>

        private bool _isIncidentTypeOpened;
        /// <summary>
        /// Recomputed by SetArrowsPointers: true when the clicked tile is typed OpenIncidents and
        /// its arrow flag is set.
        /// </summary>
        public bool IsIncidentTypeOpened
        {
            get => _isIncidentTypeOpened;
            set => Set(() => IsIncidentTypeOpened, ref _isIncidentTypeOpened, value);
        }

        /// <summary>
        /// Gets or sets IsAccidentTypeOpened
        /// </summary>

        private bool _isAccidentTypeOpened;
        public bool IsAccidentTypeOpened
        {
            get => _isAccidentTypeOpened;
            set => Set(() => IsAccidentTypeOpened, ref _isAccidentTypeOpened, value);
        }

        /// <summary>
        /// Gets or sets IsThirdPartyTypeOpened
        /// </summary>

        private bool _isThirdPartyTypeOpened;
        /// <summary>
        /// Unlike the incident and accident flags, this one is also true for a tile with no Type at
        /// all, as long as its arrow flag is set.
        /// </summary>
        public bool IsThirdPartyTypeOpened
        {
            get => _isThirdPartyTypeOpened;
            set => Set(() => IsThirdPartyTypeOpened, ref _isThirdPartyTypeOpened, value);
        }

        /// <summary>
        /// Gets or sets IsPassengerTypeOpened
        /// </summary>

        private bool _isPassengerTypeOpened;
        public bool IsPassengerTypeOpened
        {
            get => _isPassengerTypeOpened;
            set => Set(() => IsPassengerTypeOpened, ref _isPassengerTypeOpened, value);
        }

        /// <summary>
        /// Gets or sets IsClassificationsTypeOpened
        /// </summary>

        private bool _isClassificationsTypeOpened;
        /// <summary>
        /// Shared by two tiles: Unsafe Acts and Positive Observations both open this arrow.
        /// </summary>
        public bool IsClassificationsTypeOpened
        {
            get => _isClassificationsTypeOpened;
            set => Set(() => IsClassificationsTypeOpened, ref _isClassificationsTypeOpened, value);
        }
        /// <summary>
        /// Gets or sets _isSecondClassificationTypeOpened
        /// </summary>
        private bool _isSecondClassificationTypeOpened;
        /// <summary>
        /// Near Miss and Unsafe Conditions share this second classification arrow.
        /// </summary>
        public bool IsSecondClassificationTypeOpened
        {
            get { return _isSecondClassificationTypeOpened; }
            set { Set(() => IsSecondClassificationTypeOpened, ref _isSecondClassificationTypeOpened, value); }
        }
        /// <summary>
        /// Gets or sets IsOpenItemsOpened
        /// </summary>

        private bool _isOpenItemsOpened;
        public bool IsOpenItemsOpened
        {
            get => _isOpenItemsOpened;
            set => Set(() => IsOpenItemsOpened, ref _isOpenItemsOpened, value);
        }

        /// <summary>
        /// Gets or sets IsPendingActionsOpened
        /// </summary>

        private bool _isPendingActionsOpened;
        public bool IsPendingActionsOpened
        {
            get => _isPendingActionsOpened;
            set => Set(() => IsPendingActionsOpened, ref _isPendingActionsOpened, value);
        }

        /// <summary>
        /// Gets or sets _isStatisticsArrowOpened
        /// </summary>
        private bool _isStatisticsArrowOpened;
        /// <summary>
        /// MExpHs and LTI tiles share this arrow, while TRC uses the second statistics arrow.
        /// </summary>
        public bool IsStatisticsArrowOpened
        {
            get { return _isStatisticsArrowOpened; }
            set { Set(() => IsStatisticsArrowOpened, ref _isStatisticsArrowOpened, value); }
        }

        /// <summary>
        /// Gets or sets _isStatisticsSecondArrowOpened
        /// </summary>
        private bool _isStatisticsSecondArrowOpened;
        public bool IsStatisticsSecondArrowOpened
        {
            get { return _isStatisticsSecondArrowOpened; }
            set { Set(() => IsStatisticsSecondArrowOpened, ref _isStatisticsSecondArrowOpened, value); }
        }
        /// <summary>
        /// Gets or sets _onBoardSeniorOfficer
        /// </summary>
        private List<EvraTo.DataServices.Shared.Contracts.Vessel.OnboardSeniorOfficer> _onBoardSeniorOfficer;

        /// <summary>
        /// Gets or sets _vesselMasterName
        /// </summary>
        private string _vesselMasterName;
        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set
            {
                Set(() => VesselMasterName, ref _vesselMasterName, value);
            }
        }

        /// <summary>
        /// Gets or sets _chiefEnggName
        /// </summary>
        private string _chiefEnggName;
        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set
            {
                Set(() => ChiefEnggName, ref _chiefEnggName, value);
            }
        }

        /// <summary>
        /// Gets or sets Paramters
        /// </summary>
        private Dictionary<string, object> _paramters;
        /// <summary>
        /// The same dictionary instance is handed to every tile as ParametersData, so an entry
        /// added or changed in it is seen by all tiles. Assigning a new dictionary afterwards
        /// doesn't reach the existing tiles, which keep the old reference.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            set { Set(() => Paramters, ref _paramters, value); }
        }

        /// <summary>
        /// Gets or sets IsSelected
        /// </summary>
        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                Set(() => IsSelected, ref _isSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets _vesselAge
        /// </summary>
        private int _vesselAge;

        /// <summary>
        /// Computed once in OnInitialised from VesselBuiltDate.
        /// </summary>
        public int VesselAge
        {
            get { return _vesselAge; }
            set { Set(() => VesselAge, ref _vesselAge, value); }
        }
        /// <summary>
        /// Gets or sets IsChecked
        /// </summary>
        private bool _isChecked;

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                Set(() => IsChecked, ref _isChecked, value);
            }
        }

        /// <summary>
        /// Gets or sets IsMedicalFatalityOpened
        /// </summary>

        private bool _isMedicalFatalityOpened;
        public bool IsMedicalFatalityOpened
        {
            get => _isMedicalFatalityOpened;
            set => Set(() => IsMedicalFatalityOpened, ref _isMedicalFatalityOpened, value);
        }
        private bool _isIllnessOpened;
        /// <summary>
        /// True only when the clicked tile's Type is Illness and its arrow flag is set.
        /// </summary>
        public bool IsIllnessOpened
        {
            get => _isIllnessOpened;
            set => Set(() => IsIllnessOpened, ref _isIllnessOpened, value);
        }

        /// <summary>
        /// HideAllArrows and Cleanup both treat a null collection here as having nothing to
        /// process.
        /// </summary>
        private SpecialisedObservableCollection<LandingPageDetails> _openIncidentLandingDetails;

        public SpecialisedObservableCollection<LandingPageDetails> OpenIncidentLandingDetails
        {
            get
            {
                return _openIncidentLandingDetails;
            }
            set
            {
                Set(() => OpenIncidentLandingDetails, ref _openIncidentLandingDetails, value);
            }
        }

        /// <summary>
        /// Rebuilt in OnInitialised with one tile for each open accident row that has a non-blank
        /// ImcId, in SortOrder.
        /// </summary>
        private SpecialisedObservableCollection<LandingPageDetails> _openAccidentLandingDetails;

        public SpecialisedObservableCollection<LandingPageDetails> OpenAccidentLandingDetails
        {
            get
            {
                return _openAccidentLandingDetails;
            }
            set
            {
                Set(() => OpenAccidentLandingDetails, ref _openAccidentLandingDetails, value);
            }
        }

        private SpecialisedObservableCollection<LandingPageDetails> _thirdPartyAccidentLandingDetails;

        public SpecialisedObservableCollection<LandingPageDetails> ThirdPartyAccidentLandingDetails
        {
            get
            {
                return _thirdPartyAccidentLandingDetails;
            }
            set
            {
                Set(() => ThirdPartyAccidentLandingDetails, ref _thirdPartyAccidentLandingDetails, value);
            }
        }

        private SpecialisedObservableCollection<LandingPageDetails> _passengerAccidentLandingDetails;

        public SpecialisedObservableCollection<LandingPageDetails> PassengerAccidentLandingDetails
        {
            get => _passengerAccidentLandingDetails;
            set => Set(() => PassengerAccidentLandingDetails, ref _passengerAccidentLandingDetails, value);
        }

        private LandingPageDetails _safeConditionDetails;
        public LandingPageDetails SafeConditionDetails
        {
            get { return _safeConditionDetails; }
            set { Set(() => SafeConditionDetails, ref _safeConditionDetails, value); }
        }

        private LandingPageDetails _unsafeActDetails;
        public LandingPageDetails UnsafeActDetails
        {
            get { return _unsafeActDetails; }
            set { Set(() => UnsafeActDetails, ref _unsafeActDetails, value); }
        }
        private LandingPageDetails _unsafeConditionDetails;
        public LandingPageDetails UnsafeConditionDetails
        {
            get { return _unsafeConditionDetails; }
            set { Set(() => UnsafeConditionDetails, ref _unsafeConditionDetails, value); }
        }

        private LandingPageDetails _openItems;
        public LandingPageDetails OpenItems
        {
            get { return _openItems; }
            set { Set(() => OpenItems, ref _openItems, value); }
        }

        private LandingPageDetails _nearMissDetails;

        public LandingPageDetails NearMissDetails
        {
            get { return _nearMissDetails; }
            set { Set(() => NearMissDetails, ref _nearMissDetails, value); }
        }

        /// <summary>
        /// Stays null unless an open accident row without an ImcId has a short code matching TRC.
        /// </summary>
        private LandingPageDetails _tRCDetails;
        public LandingPageDetails TRCDetails
        {
            get { return _tRCDetails; }
            set { Set(() => TRCDetails, ref _tRCDetails, value); }
        }
        /// <summary>
        /// Stays null unless an open accident row without an ImcId has a short code matching LTI.
        /// </summary>
        private LandingPageDetails _ltiDetails;
        public LandingPageDetails LTIDetails
        {
            get { return _ltiDetails; }
            set { Set(() => LTIDetails, ref _ltiDetails, value); }
        }

        private LandingPageDetails _mexpHrsDetails;
        public LandingPageDetails MexpHrsDetails
        {
            get { return _mexpHrsDetails; }
            set { Set(() => MexpHrsDetails, ref _mexpHrsDetails, value); }
        }

        /// <summary>
        /// Built without a Type, so SetArrowsPointers treats it as matching every arrow that
        /// accepts a null Type.
        /// </summary>
        private LandingPageDetails _myReviewsObj;
        public LandingPageDetails MyReviewsObj
        {
            get { return _myReviewsObj; }
            set { Set(() => MyReviewsObj, ref _myReviewsObj, value); }
        }

        private LandingPageDetails _pendingActionsObj;
        public LandingPageDetails PendingActionsObj
        {
            get { return _pendingActionsObj; }
            set { Set(() => PendingActionsObj, ref _pendingActionsObj, value); }
        }
        private LandingPageDetails _crewMedicalFatality;
        public LandingPageDetails CrewMedicalFatality
        {
            get { return _crewMedicalFatality; }
            set { Set(() => CrewMedicalFatality, ref _crewMedicalFatality, value); }
        }
        private SpecialisedObservableCollection<LandingPageDetails> _illnessClassifications;
        public SpecialisedObservableCollection<LandingPageDetails> IllnessClassifications
        {
            get { return _illnessClassifications; }
            set { Set(() => IllnessClassifications, ref _illnessClassifications, value); }
        }

        #endregion

        /// <summary>
        /// SetArrowsPointers
        /// </summary>
        /// <param name="details"></param>
        public void SetArrowsPointers(LandingPageDetails details)
        {
            // Each flag is recomputed from scratch, so passing one tile closes every arrow that
            // doesn't belong to it. A null argument makes every expression false, which has the
            // same effect as CollapseAllArrowPointers. The tile's current ArrowFlag is read as is,
            // so a tile whose flag is false closes all twelve arrows.
            IsIncidentTypeOpened = details?.Type != null && details.Type.Equals(OfficeHazoccType.OpenIncidents) && details.ArrowFlag;
            IsAccidentTypeOpened = details?.Type != null && details.Type.Equals(OfficeHazoccType.OpenAccidents) && details.ArrowFlag;
            // Example: an LTI tile with ArrowFlag true sets this flag and clears the second
            // statistics flag; a TRC tile does the opposite.
            IsStatisticsArrowOpened = details != null && details.ArrowFlag && details.Type != null && (details.Type.Equals(OfficeHazoccType.MExpHs) || details.Type.Equals(OfficeHazoccType.LTI));
            IsStatisticsSecondArrowOpened = details != null && details.ArrowFlag && details.Type != null && details.Type.Equals(OfficeHazoccType.TRC);
            IsClassificationsTypeOpened = details != null && details.ArrowFlag && details.Type != null && (details.Type.Equals(OfficeHazoccType.UnSafetyActs) || details.Type.Equals(OfficeHazoccType.PositiveObservations));
            IsSecondClassificationTypeOpened = details != null && details.ArrowFlag && details.Type != null && (details.Type.Equals(OfficeHazoccType.NearMiss) || details.Type.Equals(OfficeHazoccType.UnSafetyConditions));
            // The open items, open actions, third-party and passenger arrows also accept a null
            // Type. Example: the Office Reviews tile has no Type, so with its ArrowFlag true these
            // four flags become true and the other eight become false.
            IsOpenItemsOpened = details != null && details.ArrowFlag && (details.Type == null || details.Type.Equals(OfficeHazoccType.OpenItems));
            IsPendingActionsOpened = details != null && details.ArrowFlag && (details.Type == null || details.Type.Equals(OfficeHazoccType.OpenActions));
            IsMedicalFatalityOpened = details != null && details.ArrowFlag && details.Type != null && details.Type.Equals(OfficeHazoccType.CrewMedicalFatality);
            IsThirdPartyTypeOpened = details != null && details.ArrowFlag && (details.Type == null || details.Type.Equals(OfficeHazoccType.ThirdPartyAccidents));
            IsPassengerTypeOpened = details != null && details.ArrowFlag && (details.Type == null || details.Type.Equals(OfficeHazoccType.PassengerAccidents));
            IsIllnessOpened = details != null && details.ArrowFlag && details.Type != null && details.Type.Equals(OfficeHazoccType.Illness);
        }

        /// <summary>
        /// CollapseAllArrowPointers
        /// </summary>
        private void CollapseAllArrowPointers()
        {
            // Sets all twelve view flags to false but leaves every tile's own ArrowFlag as it is.
            IsIncidentTypeOpened = false;
            IsAccidentTypeOpened = false;
            IsClassificationsTypeOpened = false;
            IsSecondClassificationTypeOpened = false;
            IsStatisticsArrowOpened = false;
            IsStatisticsSecondArrowOpened = false;
            IsOpenItemsOpened = false;
            IsPendingActionsOpened = false;
            IsMedicalFatalityOpened = false;
            IsPassengerTypeOpened = false;
            IsThirdPartyTypeOpened = false;
            IsIllnessOpened = false;
        }

        /// <summary>
        /// HideAllArrows
        /// </summary>

        public void HideAllArrows()
        {
            // Clears both sides of the arrow state: the view flags first, then the ArrowFlag
            // stored on each tile, so the next SetArrowsPointers starts from closed tiles.
            CollapseAllArrowPointers();
            // These five tiles are dereferenced without a null check. OnInitialised creates them
            // and Cleanup nulls them, so this method must not run after Cleanup.
            NearMissDetails.ArrowFlag = false;
            SafeConditionDetails.ArrowFlag = false;
            UnsafeConditionDetails.ArrowFlag = false;
            UnsafeActDetails.ArrowFlag = false;
            MexpHrsDetails.ArrowFlag = false;

            // The optional tiles and collections are guarded, and a null or empty collection is
            // skipped.
            if (OpenItems != null)
            {
                OpenItems.ArrowFlag = false;
            }

            if (PendingActionsObj != null)
            {
                PendingActionsObj.ArrowFlag = false;
            }

            if (MyReviewsObj != null)
            {
                MyReviewsObj.ArrowFlag = false;
            }
            if (OpenAccidentLandingDetails != null && OpenAccidentLandingDetails.Any())
            {
                // ToList copies the item references so that List.ForEach can be used; the tiles
                // are the same objects and are changed in place.
                OpenAccidentLandingDetails.ToList().ForEach(y => y.ArrowFlag = false);
            }
            if (OpenIncidentLandingDetails != null && OpenIncidentLandingDetails.Any())
            {
                OpenIncidentLandingDetails.ToList().ForEach(y => y.ArrowFlag = false);
            }

            if (ThirdPartyAccidentLandingDetails != null && ThirdPartyAccidentLandingDetails.Any())
            {
                ThirdPartyAccidentLandingDetails.ToList().ForEach(y => y.ArrowFlag = false);
            }
            if (PassengerAccidentLandingDetails != null && PassengerAccidentLandingDetails.Any())
            {
                PassengerAccidentLandingDetails.ToList().ForEach(y => y.ArrowFlag = false);
            }
            if (IllnessClassifications != null && IllnessClassifications.Any())
            {
                IllnessClassifications.ToList().ForEach(y => y.ArrowFlag = false);
            }


        }

        /// <summary>
        /// ChangeArrowFlag
        /// </summary>
        /// <param name="details"></param>
        private void ChangeArrowFlag(LandingPageDetails details)
        {
            // Flips the tile's arrow flag; a null tile is ignored.
            if (details != null)
            {
                details.ArrowFlag = !details.ArrowFlag;
            }
        }
        /// <summary>
        /// Callback for tile clicks. Every tile's CommandData points at ActionMethod, which reads
        /// this field at click time, so the callback can be assigned after the tiles are built.
        /// Cleanup sets it back to null.
        /// </summary>
        public System.Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// Action to be fired on a tile click
        /// </summary>
        /// <param name="details">The details.</param>
        public void ActionMethod(LandingPageDetails details)
        {
            // With no callback assigned, the click does nothing.
            ActionCommandMethod?.Invoke(details);
        }

        /// <summary>
        /// Action to be fired on header Icon click
        /// </summary>
        /// <param name="details">The details.</param>
        private void RaiseActionCommandMethod(LandingPageDetails details)
        {
            // Same effect as ActionMethod: the callback runs only when one is assigned.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }
        #region private Functions

        /// <summary>
        /// Init
        /// </summary>
        private void OnInitialised()
        {
            // VesselAge is taken from VesselBuiltDate once, here.
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }
            // Dictionary.Add throws ArgumentException for an existing key, so this method must run
            // only once per instance, on a dictionary without these three keys.
            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", VesselName);
            Paramters.Add("IsVesselClickedKey", true);

            // Each tile copies its count at this moment, points its command at ActionMethod and
            // shares the Paramters dictionary by reference.
            NearMissDetails = new LandingPageDetails
            {
                ValueData = NearMissCount,
                CommandData = ActionMethod,
                Description = "Near Miss",
                ToolTip = "Near Miss",
                Type = OfficeHazoccType.NearMiss,
                ParametersData = Paramters
            };
            SafeConditionDetails = new LandingPageDetails
            {
                ValueData = SafeActConditionCount,
                CommandData = ActionMethod,
                Description = "Positive Observations",
                ToolTip = "Positive Observations",
                Type = OfficeHazoccType.PositiveObservations,
                ParametersData = Paramters
            };

            UnsafeActDetails = new LandingPageDetails
            {
                ValueData = UnsafeActCount,
                CommandData = ActionMethod,
                Type = OfficeHazoccType.UnSafetyActs,
                Description = "Unsafe Acts",
                ToolTip = "Unsafe Acts",
                ParametersData = Paramters

            };

            UnsafeConditionDetails = new LandingPageDetails
            {
                ValueData = UnSafeCondtionCount,
                CommandData = ActionMethod,
                Type = OfficeHazoccType.UnSafetyConditions,
                Description = "Unsafe Conditions",
                ToolTip = "Unsafe Conditions",
                ParametersData = Paramters
            };

            OpenItems = new LandingPageDetails
            {
                ValueData = OpenItemsCount,
                CommandData = ActionMethod,
                Type = OfficeHazoccType.OpenItems,
                Description = "Open Reports",
                ToolTip = "Open Reports",
                ParametersData = Paramters
            };

            // The visible label is shortened to Crew, while the tooltip carries the full name.
            CrewMedicalFatality = new LandingPageDetails
            {
                ValueData = CrewFatalityMedicalCount,
                CommandData = ActionMethod,
                Description = "Crew",
                ToolTip = "Crew Medical Fatality",
                Type = OfficeHazoccType.CrewMedicalFatality,
                ParametersData = Paramters
            };
            // MExpHs is the only tile here that uses DecimalValue; the decimal hours are converted
            // to double, so 12.5m becomes 12.5.
            MexpHrsDetails = new LandingPageDetails
            {
                DecimalValue = Convert.ToDouble(MexpHrs),
                CommandData = ActionMethod,
                Description = "MExpHs",
                ToolTip = "MExpHs",
                Type = OfficeHazoccType.MExpHs,
                ParametersData = Paramters
            };

            // A new empty collection replaces the old one on each call and uses this wrapper's
            // navigation context.
            OpenAccidentLandingDetails = new SpecialisedObservableCollection<LandingPageDetails>(NavigationContext);
            // Rows are handled in ascending SortOrder. With no entity or no rows the collection
            // stays empty, and LTIDetails and TRCDetails keep their previous values.
            if (Entity != null && Entity.OpenAccidentDetails != null && Entity.OpenAccidentDetails.Any())
            {
                var openAccidents = Entity.OpenAccidentDetails.OrderBy(x => x.SortOrder);
                foreach (var item in openAccidents)
                {
                    // A tile is built for every row before deciding whether to keep it. The short
                    // code becomes the visible Description and the full classification becomes the
                    // tooltip.
                    LandingPageDetails details = new LandingPageDetails
                    {
                        ValueData = Convert.ToInt32(item.TotalCount),
                        CommandData = ActionMethod,
                        ParametersData = Paramters,
                        Description = item.ClassificationShortCode,
                        Id = item.ImcId,
                        ToolTip = item.Classification,
                    };
                    // A row with a non-blank ImcId becomes an open accident tile. A row without
                    // one is kept only if its short code equals the key value of LTI or TRC after
                    // both sides are trimmed and lower-cased; any other row is dropped. If several
                    // rows match LTI, the last one in SortOrder wins.
                    if (!string.IsNullOrWhiteSpace(item.ImcId))
                    {
                        details.Type = OfficeHazoccType.OpenAccidents;
                        OpenAccidentLandingDetails.Add(details);
                    }
                    else if (item.ClassificationShortCode.Trim().ToLower() == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.
                                  GetKeyValue(OfficeHazoccType.LTI).Trim().ToLower())
                    {
                        details.Type = OfficeHazoccType.LTI;
                        LTIDetails = details;
                    }
                    else if (item.ClassificationShortCode.Trim().ToLower() == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.
                                  GetKeyValue(OfficeHazoccType.TRC).Trim().ToLower())
                    {
                        details.Type = OfficeHazoccType.TRC;
                        TRCDetails = details;
                    }
                }
            }


            // Built without a Type, which SetArrowsPointers treats as matching the open items,
            // open actions, third-party and passenger arrows.
            MyReviewsObj = new LandingPageDetails { Description = "Office Reviews", ToolTip = "Office Reviews", ValueData = MyReviewsCount, CommandData = ActionMethod, ParametersData = Paramters };
            PendingActionsObj = new LandingPageDetails
            {
                ValueData = PendingActionsCount,
                CommandData = ActionMethod,
                Description = "Open Actions",
                ToolTip = "Open Actions",
                Type = OfficeHazoccType.OpenActions,
                ParametersData = Paramters
            };

        }

        /// <summary>
        /// SetGraphPlotting
        /// </summary>
        public void SetGraphPlotting()
        {
            // Every call starts again from a default axis of 0 to 20 in steps of 5, so a smaller
            // data set brings the axis back down.
            MajorStep = 5;
            MaxValue = 20;
            var maxValue = MaxValue;
            // Each check can only raise the running maximum, so after the three checks maxValue is
            // the larger of 20 and the biggest monthly count in any summary. Null summaries and
            // null month lists are skipped.
            if (SafeSummary != null && SafeSummary.MonthTotal != null && SafeSummary.MonthTotal.Any(x => x.Count > maxValue))
            {
                maxValue = SafeSummary.MonthTotal.Max(x => x.Count);
            }
            if (UnSafeSummary != null && UnSafeSummary.MonthTotal != null && UnSafeSummary.MonthTotal.Any(x => x.Count > maxValue))
            {
                maxValue = UnSafeSummary.MonthTotal.Max(x => x.Count);
            }
            if (NearMissSummary != null && NearMissSummary.MonthTotal != null && NearMissSummary.MonthTotal.Any(x => x.Count > maxValue))
            {
                maxValue = NearMissSummary.MonthTotal.Max(x => x.Count);
            }

            // A larger peak is split into four steps, rounding up. Example: a peak of 37 leaves
            // remainder 1, so the step is 37/4 + 1 = 10 and the top is 40; a peak of 36 gives a
            // step of 9 and a top of 36.
            if (maxValue > MaxValue)
            {
                // MaxValue is assigned twice here, so listeners may see the raw peak just before
                // the rounded top.
                MaxValue = maxValue;
                int rem;
                Math.DivRem(maxValue, 4, out rem);
                MajorStep = rem > 0 ? (maxValue / 4) + 1 : maxValue / 4;
                MaxValue = MajorStep * 4;
            }
        }
        #endregion
        #region Overrides

        /// <summary>
        /// Cleans up the view model.
        /// </summary>
        public override void Cleanup()
        {


            // With the callback cleared first, tile clicks during or after tear-down do nothing.
            ActionCommandMethod = null;
            // Backing fields are nulled directly instead of through the properties, so no change
            // notifications fire during tear-down.
            if (_safeConditionDetails != null)
            {
                _safeConditionDetails.Cleanup();
                _safeConditionDetails = null;
            }
            if (_openItems != null)
            {
                _openItems.Cleanup();
                _openItems = null;
            }
            if (_unsafeConditionDetails != null)
            {
                _unsafeConditionDetails.Cleanup();
                _unsafeConditionDetails = null;
            }
            if (_ltiDetails != null)
            {
                _ltiDetails.Cleanup();
                _ltiDetails = null;
            }
            if (_tRCDetails != null)
            {
                _tRCDetails.Cleanup();
                _tRCDetails = null;
            }
            if (_unsafeActDetails != null)
            {
                _unsafeActDetails.Cleanup();
                _unsafeActDetails = null;
            }
            if (_nearMissDetails != null)
            {
                _nearMissDetails.Cleanup();
                _nearMissDetails = null;
            }
            if (_crewMedicalFatality != null)
            {
                _crewMedicalFatality.Cleanup();
                _crewMedicalFatality = null;
            }
            if (_mexpHrsDetails != null)
            {
                _mexpHrsDetails.Cleanup();
                _mexpHrsDetails = null;
            }
            if (_myReviewsObj != null)
            {
                _myReviewsObj.Cleanup();
                _myReviewsObj = null;
            }
            if (_pendingActionsObj != null)
            {
                _pendingActionsObj.Cleanup();
                _pendingActionsObj = null;
            }

            // The senior officer list is only emptied and released; its items get no further
            // cleanup.
            if (_onBoardSeniorOfficer != null)
            {
                _onBoardSeniorOfficer.Clear();
                _onBoardSeniorOfficer = null;
            }
            // Each tile in the collection is cleaned before the collection is emptied and
            // released.
            if (_openIncidentLandingDetails != null)
            {
                if (_openIncidentLandingDetails.Any())
                {
                    _openIncidentLandingDetails.ToList().ForEach(item => item.Cleanup());
                }
                _openIncidentLandingDetails.Clear();
                _openIncidentLandingDetails = null;
            }
            if (_openAccidentLandingDetails != null)
            {
                if (_openAccidentLandingDetails.Any())
                {
                    _openAccidentLandingDetails.ToList().ForEach(item => item.Cleanup());
                }
                _openAccidentLandingDetails.Clear();
                _openAccidentLandingDetails = null;
            }


            // Base cleanup runs after this class's own tiles and collections are released.
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// These are C# partial method hooks used by the entity setters. Without an implementing
        /// declaration, every call to them is omitted, so the setters then run no hook code. A
        /// Changing hook may rewrite the incoming value through its ref parameter.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnVesselDescriptionChanging(ref string value);
        partial void OnVesselDescriptionChanged();
        partial void OnVesselBuiltDateChanging(ref DateTime? value);
        partial void OnVesselBuiltDateChanged();
        partial void OnLtifCountChanging(ref decimal value);
        partial void OnLtifCountChanged();
        partial void OnTrcfCountChanging(ref decimal value);
        partial void OnTrcfCountChanged();
        partial void OnMexpHrsChanging(ref decimal value);
        partial void OnMexpHrsChanged();
        partial void OnNearMissCountChanging(ref int value);
        partial void OnNearMissCountChanged();
        partial void OnUnsafeActCountChanging(ref int value);
        partial void OnUnsafeActCountChanged();
        partial void OnSafeActConditionCountChanging(ref int value);
        partial void OnSafeActConditionCountChanged();
        partial void OnMyReviewsCountChanging(ref int value);
        partial void OnMyReviewsCountChanged();
        partial void OnPendingActionsCountChanging(ref int value);
        partial void OnPendingActionsCountChanged();
        partial void OnNearMissSummaryChanging(ref ObsNMMonthSummary value);
        partial void OnNearMissSummaryChanged();
        partial void OnUnSafeSummaryChanging(ref ObsNMMonthSummary value);
        partial void OnUnSafeSummaryChanged();
        partial void OnSafeSummaryChanging(ref ObsNMMonthSummary value);
        partial void OnSafeSummaryChanged();
        partial void OnLtiCountChanging(ref int value);
        partial void OnLtiCountChanged();
        partial void OnTrcCountChanging(ref int value);
        partial void OnTrcCountChanged();
        partial void OnUnSafeCondtionCountChanging(ref int value);
        partial void OnUnSafeCondtionCountChanged();
        partial void OnOpenItemsCountChanging(ref int value);
        partial void OnOpenItemsCountChanged();
        partial void OnCrewFatalityMedicalCountChanging(ref int value);
        partial void OnCrewFatalityMedicalCountChanged();
        partial void OnWelnerenIdChanging(ref string value);
        partial void OnWelnerenIdChanged();
        partial void OnManagementStartDateChanging(ref DateTime? value);
        partial void OnManagementStartDateChanged();
        partial void OnManagementEndDateChanging(ref DateTime? value);
        partial void OnManagementEndDateChanged();
        partial void OnHasVesselLeftManagementChanging(ref bool value);
        partial void OnHasVesselLeftManagementChanged();
    }
}
