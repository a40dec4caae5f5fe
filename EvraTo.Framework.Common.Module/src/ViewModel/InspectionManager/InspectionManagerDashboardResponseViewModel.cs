/*
 * Wraps one inspection-manager dashboard response for a vessel and turns it into bindable tiles,
 * ratings and navigation commands. Entity-backed properties read from and write through to the
 * wrapped response. OnInitialised runs once from either constructor and copies the three detail
 * blocks into LandingPageDetails tiles. Those tiles share one parameter dictionary and, apart from
 * the data-backed open-actions tile, send clicks through ActionMethod to the owner's
 * ActionCommandMethod delegate. Senior officer names are fetched on demand and cached, and craft
 * header details are either fetched in the background for a mother vessel or built locally for a
 * daughter. Commands open voyage reporting, a VOI dialog or the inspections module, and Cleanup
 * releases tiles, child view models, commands and the owner delegate before the base cleanup.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.InspectionManager
{
    using GalaSoft.MvvmLight.Command;
    using CommonServiceLocator;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
    using EvraTo.Framework.Common.Model.Marine.InspectionManager;
    using EvraTo.Framework.Common.Module.Model;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
    using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
    using EvraTo.Framework.Common.ModuleNavigation;
    using EvraTo.Framework.Common.ModuleNavigation.Common;
    using EvraTo.Framework.Common.ModuleNavigation.Inspection;
    using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class InspectionManagerDashboardResponseViewModel : BaseEntityWrapper<InspectionManagerDashboardResponse>
    {
        #region Events

        /// <summary>
        /// Set by the owner to receive tile clicks. ActionMethod invokes it after flipping the
        /// clicked tile's arrow, and while it is null a click only flips the arrow. Because it is a
        /// public field of delegate type rather than an event, assigning it replaces any handler
        /// set earlier instead of adding to it. Cleanup sets it back to null, so this view model no
        /// longer holds the owner's handler afterwards.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        #endregion Events

        #region Class members

        /// <summary>
        /// Cache for ShowSeniorOfficerDetail. Once a service call returns a non-null list, even an
        /// empty one, the service is not asked again for this instance. After a cancelled call it
        /// stays null, so the next run of the command tries again.
        /// </summary>
        private List<OnboardSeniorOfficer> _onBoardSeniorOfficer;

        /// <summary>
        /// Tooltip texts for the three rate figures. OnInitialised fills them once, either from
        /// InspectionStatisticDetail or, when that block is null, with the same wording and every
        /// count shown as 0.
        /// </summary>
        private string _pscDefRateTooltip;
        private string _omvDefRateTooltip;
        private string _avgRiskTooltip;
        /// <summary>
        /// Handed by reference to every tile that sets ParametersData, so an entry added or changed
        /// here is seen by all of them at once. It holds VesselId and VesselName as they stood when
        /// OnInitialised ran.
        /// </summary>
        private Dictionary<string, object> _paramters;
        private bool _isSelected;
        /// <summary>
        /// Derived once in OnInitialised from VesselBuiltDate. It is not recomputed when
        /// VesselBuiltDate is set later.
        /// </summary>
        private int _vesselAge;
        private bool _isChecked;
        private string _vesselMasterName;
        private string _chiefEnggName;

        private VesselSentinelScoreResponseViewModel _vesselSentinelValue;

        /// <summary>
        /// Computed once in OnInitialised and exposed through the get-only HasOtherRatings. Because
        /// that property has no setter, OnInitialised raises its change notification by hand.
        /// </summary>
        private bool _hasOtherRatings;
        /// <summary>
        /// Filled synchronously for a daughter vessel, or when the background header lookup
        /// finishes for a mother vessel. It is set to null when that lookup yields neither a mother
        /// nor any daughter.
        /// </summary>
        private VesselHeaderCraftDetailsResponseViewModel _craftDetails;

        /// <summary>
        /// Backing fields for the dashboard tiles. OnInitialised replaces each one with a new
        /// LandingPageDetails instead of updating an existing tile in place.
        /// </summary>
        private LandingPageDetails _inspectionDue;
        private LandingPageDetails _PSCInspection;
        private LandingPageDetails _PSCOpenInspection;
        private LandingPageDetails _OMVInspection;
        private LandingPageDetails _OMVOpenInspection;
        private LandingPageDetails _VIRInspection;
        private LandingPageDetails _VIROpenInspection;
        private LandingPageDetails _VIRLastInspection;
        private LandingPageDetails _detentionDetail;
        private LandingPageDetails _inspectionOverdue;
        private LandingPageDetails _inspectionNeverDone;
        private LandingPageDetails _inspectionFindingOutstanding;
        private LandingPageDetails _inspectionFindingOverdue;
        private LandingPageDetails _daughterInspectionFindingOutstanding;
        private LandingPageDetails _daughterInspectionFindingOverdue;
        private LandingPageDetails _pendingClosureByOffice;
        private LandingPageDetails _auditInspectionFindingOutstanding;
        private LandingPageDetails _auditInspectionFindingOverdue;
        private bool _isDueSelected;
        private bool _isOMVSelected;
        private bool _isPSCSelected;
        private bool _isOpenOMVSelected;
        private bool _isOpenPSCSelected;
        private bool _isVIRSelected;
        private bool _isOpenVIRSelected;
        private bool _isOpenInspectionSelected;
        private bool _isOverdueSelected;
        private LandingPageDetails _auditPendingClosureByOffice;
        private LandingPageDetails _openActionsCount;
        private bool _isDaughterCraftInspectionSelected;
        private LandingPageDetails _cocInspectionDue;
        private LandingPageDetails _cocInspectionOverdue;
        private bool _isCOCSelected;

        #endregion Class members

        #region Propeties

        public string PscDefRateTooltip
        {
            get { return _pscDefRateTooltip; }
            set { Set(() => PscDefRateTooltip, ref _pscDefRateTooltip, value); }
        }

        public string OmvDefRateTooltip
        {
            get { return _omvDefRateTooltip; }
            set { Set(() => OmvDefRateTooltip, ref _omvDefRateTooltip, value); }
        }

        public string AvgRiskTooltip
        {
            get { return _avgRiskTooltip; }
            set { Set(() => AvgRiskTooltip, ref _avgRiskTooltip, value); }
        }

        /// <summary>
        /// Replacing the dictionary through this setter does not reach tiles that are already
        /// built, because each tile keeps the instance it was given in OnInitialised.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            set
            {
                Set(() => Paramters, ref _paramters, value);
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        /// <summary>
        /// Assigned by OnInitialised from a shared age calculation and not tied to later changes of
        /// VesselBuiltDate.
        /// </summary>
        public int VesselAge
        {
            get { return _vesselAge; }
            set { Set(() => VesselAge, ref _vesselAge, value); }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                Set(() => IsChecked, ref _isChecked, value);
            }
        }

        /// <summary>
        /// Gets the vessel position.
        /// </summary>
        /// <value>
        /// The vessel position.
        /// </value>
        public KPI VesselPosition
        {
            // Worked out on each read from IsNextPositionAvailable: true gives KPI.Up, and false
            // gives KPI.Down. A null Entity makes that property read as false, so it also gives
            // KPI.Down.
            get { return IsNextPositionAvailable ? KPI.Up : KPI.Down; }
        }

        /// <summary>
        /// Gets or sets the name of the vessel master.
        /// </summary>
        /// <value>
        /// The name of the vessel master.
        /// </value>
        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set { Set(() => VesselMasterName, ref _vesselMasterName, value); }
        }

        /// <summary>
        /// Gets or sets the name of the chief eng.
        /// </summary>
        /// <value>
        /// The name of the chief eng.
        /// </value>
        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set { Set(() => ChiefEnggName, ref _chiefEnggName, value); }
        }

        public VesselSentinelScoreResponseViewModel VesselSentinelValue
        {
            get { return _vesselSentinelValue; }
            set { Set(() => VesselSentinelValue, ref _vesselSentinelValue, value); }
        }

        /// <summary>
        /// Read-only. Its value is fixed when OnInitialised runs, from GHGRating and
        /// CIIRatingValue.
        /// </summary>
        public bool HasOtherRatings
        {
            get { return _hasOtherRatings; }
        }

        /// <summary>
        /// Gets or sets the craft details.
        /// </summary>
        /// <value>
        /// The craft details.
        /// </value>
        public VesselHeaderCraftDetailsResponseViewModel CraftDetails
        {
            get { return _craftDetails; }
            set { Set(() => CraftDetails, ref _craftDetails, value); }
        }

        #endregion Propeties

        #region Entity properties

        /// <summary>
        /// - Gets or Sets VesselId property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// VesselId.
        /// </value>
        public String VesselId
        {
            // With no Entity the getter returns null, and the setter below returns at once without
            // writing or notifying. Every entity-backed property in this region has the same guard
            // shape.
            get
            { return (Entity == null) ? default(String) : Entity.VesselId; }
            set
            {
                if (Entity == null) return;
                // The Changing hook receives the value by ref and may replace it. The comparison,
                // the write and the notification that follow all use the value as the hook left
                // it.
                OnVesselIdChanging(ref value);
                // object.Equals compares boxed value types and strings by value, so assigning the
                // current value skips the write, the dirty step and the Changed hook. The
                // notification after this block still runs.
                if (!object.Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    // The dirty step runs before the Changed hook, so the hook sees the wrapper
                    // after AddConditionalIsDirty has been applied.
                    AddConditionalIsDirty();
                    OnVesselIdChanged();
                }
                // Raised even when the value was equal and nothing was written, so bindings
                // re-read the property after every set made while an Entity exists.
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// - Gets or Sets VesselName property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// VesselName.
        /// </value>
        public String VesselName
        {
            get
            { return (Entity == null) ? default(String) : Entity.VesselName; }
            set
            {
                // VesselName and VesselId are copied into Paramters when OnInitialised runs and
                // read again at the moment a navigation command executes. Changing them here later
                // does not alter the dictionary entries already added.
                if (Entity == null) return;
                OnVesselNameChanging(ref value);
                if (!object.Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                    OnVesselNameChanged();
                }
                RaisePropertyChanged(() => VesselName);
            }
        }

        /// <summary>
        /// - Gets or Sets VesselDescription property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// VesselDescription.
        /// </value>
        public String VesselDescription
        {
            get
            { return (Entity == null) ? default(String) : Entity.VesselDescription; }
            set
            {
                if (Entity == null) return;
                OnVesselDescriptionChanging(ref value);
                if (!object.Equals(Entity.VesselDescription, value))
                {
                    Entity.VesselDescription = value;
                    AddConditionalIsDirty();
                    OnVesselDescriptionChanged();
                }
                RaisePropertyChanged(() => VesselDescription);
            }
        }

        /// <summary>
        /// - Gets or Sets VesselBuiltDate property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// VesselBuiltDate.
        /// </value>
        public DateTime? VesselBuiltDate
        {
            // VesselAge is derived from this value only once, in OnInitialised, so a later set
            // here leaves VesselAge as it was.
            get
            { return (Entity == null) ? default(DateTime?) : Entity.VesselBuiltDate; }
            set
            {
                if (Entity == null) return;
                OnVesselBuiltDateChanging(ref value);
                if (!object.Equals(Entity.VesselBuiltDate, value))
                {
                    Entity.VesselBuiltDate = value;
                    AddConditionalIsDirty();
                    OnVesselBuiltDateChanged();
                }
                RaisePropertyChanged(() => VesselBuiltDate);
            }
        }

        /// <summary>
        /// - Gets or Sets IsNextPositionAvailable property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// IsNextPositionAvailable.
        /// </value>
        public Boolean IsNextPositionAvailable
        {
            get
            { return (Entity == null) ? default(Boolean) : Entity.IsNextPositionAvailable; }
            set
            {
                if (Entity == null) return;
                OnIsNextPositionAvailableChanging(ref value);
                if (!object.Equals(Entity.IsNextPositionAvailable, value))
                {
                    Entity.IsNextPositionAvailable = value;
                    AddConditionalIsDirty();
                    OnIsNextPositionAvailableChanged();
                }
                // Only this property is announced. Bindings on VesselPosition, which reads this
                // value, get no notification from this setter.
                RaisePropertyChanged(() => IsNextPositionAvailable);
            }
        }

        /// <summary>
        /// - Gets or Sets VoiRatingValue property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// VoiRatingValue.
        /// </value>
        public Int32? VoiRatingValue
        {
            get
            { return (Entity == null) ? default(Int32?) : Entity.VoiRatingValue; }
            set
            {
                if (Entity == null) return;
                OnVoiRatingValueChanging(ref value);
                if (!object.Equals(Entity.VoiRatingValue, value))
                {
                    Entity.VoiRatingValue = value;
                    AddConditionalIsDirty();
                    OnVoiRatingValueChanged();
                }
                RaisePropertyChanged(() => VoiRatingValue);
            }
        }

        /// <summary>
        /// - Gets or Sets VoiRatingColor property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// VoiRatingColor.
        /// </value>
        public String VoiRatingColor
        {
            get
            { return (Entity == null) ? default(String) : Entity.VoiRatingColor; }
            set
            {
                if (Entity == null) return;
                OnVoiRatingColorChanging(ref value);
                if (!object.Equals(Entity.VoiRatingColor, value))
                {
                    Entity.VoiRatingColor = value;
                    AddConditionalIsDirty();
                    OnVoiRatingColorChanged();
                }
                RaisePropertyChanged(() => VoiRatingColor);
            }
        }

        /// <summary>
        /// - Gets or Sets VoiRatingId property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// VoiRatingId.
        /// </value>
        public String VoiRatingId
        {
            get
            { return (Entity == null) ? default(String) : Entity.VoiRatingId; }
            set
            {
                if (Entity == null) return;
                OnVoiRatingIdChanging(ref value);
                if (!object.Equals(Entity.VoiRatingId, value))
                {
                    Entity.VoiRatingId = value;
                    AddConditionalIsDirty();
                    OnVoiRatingIdChanged();
                }
                RaisePropertyChanged(() => VoiRatingId);
            }
        }

        /// <summary>
        /// - Gets or Sets VoiRatingImpact property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// VoiRatingImpact.
        /// </value>
        public String VoiRatingImpact
        {
            get
            { return (Entity == null) ? default(String) : Entity.VoiRatingImpact; }
            set
            {
                if (Entity == null) return;
                OnVoiRatingImpactChanging(ref value);
                if (!object.Equals(Entity.VoiRatingImpact, value))
                {
                    Entity.VoiRatingImpact = value;
                    AddConditionalIsDirty();
                    OnVoiRatingImpactChanged();
                }
                RaisePropertyChanged(() => VoiRatingImpact);
            }
        }

        /// <summary>
        /// - Gets or Sets RightShipValue property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// RightShipValue.
        /// </value>
        public Decimal? RightShipValue
        {
            get
            { return (Entity == null) ? default(Decimal?) : Entity.RightShipValue; }
            set
            {
                if (Entity == null) return;
                OnRightShipValueChanging(ref value);
                if (!object.Equals(Entity.RightShipValue, value))
                {
                    Entity.RightShipValue = value;
                    AddConditionalIsDirty();
                    OnRightShipValueChanged();
                }
                RaisePropertyChanged(() => RightShipValue);
            }
        }

        /// <summary>
        /// - Gets or Sets GHGRating property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// GHGRating.
        /// </value>
        public String GHGRating
        {
            // Read together with CIIRatingValue once, in OnInitialised, to decide HasOtherRatings.
            // Setting either of them afterwards does not change HasOtherRatings.
            get
            { return (Entity == null) ? default(String) : Entity.GHGRating; }
            set
            {
                if (Entity == null) return;
                OnGHGRatingChanging(ref value);
                if (!object.Equals(Entity.GHGRating, value))
                {
                    Entity.GHGRating = value;
                    AddConditionalIsDirty();
                    OnGHGRatingChanged();
                }
                RaisePropertyChanged(() => GHGRating);
            }
        }

        /// <summary>
        /// - Gets or Sets GHGRatingBackgroundColor property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// GHGRatingBackgroundColor.
        /// </value>
        public String GHGRatingBackgroundColor
        {
            get
            { return (Entity == null) ? default(String) : Entity.GHGRatingBackgroundColor; }
            set
            {
                if (Entity == null) return;
                OnGHGRatingBackgroundColorChanging(ref value);
                if (!object.Equals(Entity.GHGRatingBackgroundColor, value))
                {
                    Entity.GHGRatingBackgroundColor = value;
                    AddConditionalIsDirty();
                    OnGHGRatingBackgroundColorChanged();
                }
                RaisePropertyChanged(() => GHGRatingBackgroundColor);
            }
        }

        /// <summary>
        /// - Gets or Sets GHGRatingFontColor property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// GHGRatingFontColor.
        /// </value>
        public String GHGRatingFontColor
        {
            get
            { return (Entity == null) ? default(String) : Entity.GHGRatingFontColor; }
            set
            {
                if (Entity == null) return;
                OnGHGRatingFontColorChanging(ref value);
                if (!object.Equals(Entity.GHGRatingFontColor, value))
                {
                    Entity.GHGRatingFontColor = value;
                    AddConditionalIsDirty();
                    OnGHGRatingFontColorChanged();
                }
                RaisePropertyChanged(() => GHGRatingFontColor);
            }
        }

        /// <summary>
        /// - Gets or Sets CIIRatingValue property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// CIIRatingValue.
        /// </value>
        public Decimal? CIIRatingValue
        {
            // Only HasValue matters for HasOtherRatings, so a stored value of 0 still counts as a
            // rating being present.
            get
            { return (Entity == null) ? default(Decimal?) : Entity.CIIRatingValue; }
            set
            {
                if (Entity == null) return;
                OnCIIRatingValueChanging(ref value);
                if (!object.Equals(Entity.CIIRatingValue, value))
                {
                    Entity.CIIRatingValue = value;
                    AddConditionalIsDirty();
                    OnCIIRatingValueChanged();
                }
                RaisePropertyChanged(() => CIIRatingValue);
            }
        }

        /// <summary>
        /// - Gets or Sets CIIRatingGrade property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// CIIRatingGrade.
        /// </value>
        public String CIIRatingGrade
        {
            get
            { return (Entity == null) ? default(String) : Entity.CIIRatingGrade; }
            set
            {
                if (Entity == null) return;
                OnCIIRatingGradeChanging(ref value);
                if (!object.Equals(Entity.CIIRatingGrade, value))
                {
                    Entity.CIIRatingGrade = value;
                    AddConditionalIsDirty();
                    OnCIIRatingGradeChanged();
                }
                RaisePropertyChanged(() => CIIRatingGrade);
            }
        }

        /// <summary>
        /// - Gets or Sets CIIRatingColor property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// CIIRatingColor.
        /// </value>
        public String CIIRatingColor
        {
            get
            { return (Entity == null) ? default(String) : Entity.CIIRatingColor; }
            set
            {
                if (Entity == null) return;
                OnCIIRatingColorChanging(ref value);
                if (!object.Equals(Entity.CIIRatingColor, value))
                {
                    Entity.CIIRatingColor = value;
                    AddConditionalIsDirty();
                    OnCIIRatingColorChanged();
                }
                RaisePropertyChanged(() => CIIRatingColor);
            }
        }

        /// <summary>
        /// - Gets or Sets CIIAttainedValue property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// CIIAttainedValue.
        /// </value>
        public Decimal? CIIAttainedValue
        {
            get
            { return (Entity == null) ? default(Decimal?) : Entity.CIIAttainedValue; }
            set
            {
                if (Entity == null) return;
                OnCIIAttainedValueChanging(ref value);
                if (!object.Equals(Entity.CIIAttainedValue, value))
                {
                    Entity.CIIAttainedValue = value;
                    AddConditionalIsDirty();
                    OnCIIAttainedValueChanged();
                }
                RaisePropertyChanged(() => CIIAttainedValue);
            }
        }

        /// <summary>
        /// - Gets or Sets PLK_ID_RecordType property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// PLK_ID_RecordType.
        /// </value>
        public String PLK_ID_RecordType
        {
            get
            { return (Entity == null) ? default(String) : Entity.PLK_ID_RecordType; }
            set
            {
                if (Entity == null) return;
                OnPLK_ID_RecordTypeChanging(ref value);
                if (!object.Equals(Entity.PLK_ID_RecordType, value))
                {
                    Entity.PLK_ID_RecordType = value;
                    AddConditionalIsDirty();
                    OnPLK_ID_RecordTypeChanged();
                }
                RaisePropertyChanged(() => PLK_ID_RecordType);
            }
        }

        /// <summary>
        /// - Gets or Sets InspectionStatisticDetail property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// InspectionStatisticDetail.
        /// </value>
        public InspectionDashboardStatisticDetail InspectionStatisticDetail
        {
            // The rate tooltips and the PSC, OMV, detention, VIR and COC tiles are built from this
            // block in OnInitialised only. Assigning a new block later does not rebuild those
            // tiles.
            get
            { return (Entity == null) ? default(InspectionDashboardStatisticDetail) : Entity.InspectionStatisticDetail; }
            set
            {
                if (Entity == null) return;
                OnInspectionStatisticDetailChanging(ref value);
                if (!object.Equals(Entity.InspectionStatisticDetail, value))
                {
                    Entity.InspectionStatisticDetail = value;
                    AddConditionalIsDirty();
                    OnInspectionStatisticDetailChanged();
                }
                RaisePropertyChanged(() => InspectionStatisticDetail);
            }
        }

        /// <summary>
        /// - Gets or Sets InspectionDetail property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// InspectionDetail.
        /// </value>
        public InspectionDashboardDetail InspectionDetail
        {
            // Feeds the Due, Overdue and Never Done tiles at initialisation. When it is null at
            // that point, OnInitialised assigns a fresh empty block through this setter, which
            // writes it into the entity and runs the dirty step.
            get
            { return (Entity == null) ? default(InspectionDashboardDetail) : Entity.InspectionDetail; }
            set
            {
                if (Entity == null) return;
                OnInspectionDetailChanging(ref value);
                if (!object.Equals(Entity.InspectionDetail, value))
                {
                    Entity.InspectionDetail = value;
                    AddConditionalIsDirty();
                    OnInspectionDetailChanged();
                }
                RaisePropertyChanged(() => InspectionDetail);
            }
        }

        /// <summary>
        /// - Gets or Sets InspectionFindingDetail property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// InspectionFindingDetail.
        /// </value>
        public InspectionDashboardFindingDetail InspectionFindingDetail
        {
            // Feeds every finding-related tile at initialisation, including the daughter-craft and
            // audit ones. A null block is replaced in the entity with an empty one that has its
            // two totals set to zero.
            get
            { return (Entity == null) ? default(InspectionDashboardFindingDetail) : Entity.InspectionFindingDetail; }
            set
            {
                if (Entity == null) return;
                OnInspectionFindingDetailChanging(ref value);
                if (!object.Equals(Entity.InspectionFindingDetail, value))
                {
                    Entity.InspectionFindingDetail = value;
                    AddConditionalIsDirty();
                    OnInspectionFindingDetailChanged();
                }
                RaisePropertyChanged(() => InspectionFindingDetail);
            }
        }

        /// <summary>
        /// - Gets or Sets AssignedToName property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// AssignedToName.
        /// </value>
        public String AssignedToName
        {
            // For a daughter vessel, this name and AssignedToId become the mother vessel shown in
            // CraftDetails, and no service call is made.
            get
            { return (Entity == null) ? default(String) : Entity.AssignedToName; }
            set
            {
                if (Entity == null) return;
                OnAssignedToNameChanging(ref value);
                if (!object.Equals(Entity.AssignedToName, value))
                {
                    Entity.AssignedToName = value;
                    AddConditionalIsDirty();
                    OnAssignedToNameChanged();
                }
                RaisePropertyChanged(() => AssignedToName);
            }
        }

        /// <summary>
        /// - Gets or Sets AssignedToId property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// AssignedToId.
        /// </value>
        public String AssignedToId
        {
            get
            { return (Entity == null) ? default(String) : Entity.AssignedToId; }
            set
            {
                if (Entity == null) return;
                OnAssignedToIdChanging(ref value);
                if (!object.Equals(Entity.AssignedToId, value))
                {
                    Entity.AssignedToId = value;
                    AddConditionalIsDirty();
                    OnAssignedToIdChanged();
                }
                RaisePropertyChanged(() => AssignedToId);
            }
        }

        /// <summary>
        /// - Gets or Sets DaughterCount property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// DaughterCount.
        /// </value>
        public Int32? DaughterCount
        {
            get
            { return (Entity == null) ? default(Int32?) : Entity.DaughterCount; }
            set
            {
                if (Entity == null) return;
                OnDaughterCountChanging(ref value);
                if (!object.Equals(Entity.DaughterCount, value))
                {
                    Entity.DaughterCount = value;
                    AddConditionalIsDirty();
                    OnDaughterCountChanged();
                }
                RaisePropertyChanged(() => DaughterCount);
            }
        }

        /// <summary>
        /// - Gets or Sets IsDaugher property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// IsDaugher.
        /// </value>
        public Boolean IsDaugher
        {
            // Chooses the locally built mother header in OnInitialised. If IsMother is also true,
            // the mother path is taken and this flag is not consulted.
            get
            { return (Entity == null) ? default(Boolean) : Entity.IsDaugher; }
            set
            {
                if (Entity == null) return;
                OnIsDaugherChanging(ref value);
                if (!object.Equals(Entity.IsDaugher, value))
                {
                    Entity.IsDaugher = value;
                    AddConditionalIsDirty();
                    OnIsDaugherChanged();
                }
                RaisePropertyChanged(() => IsDaugher);
            }
        }

        /// <summary>
        /// - Gets or Sets IsMother property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// IsMother.
        /// </value>
        public Boolean IsMother
        {
            // When true and daughter crafts apply, OnInitialised starts the background craft
            // header lookup for this vessel.
            get
            { return (Entity == null) ? default(Boolean) : Entity.IsMother; }
            set
            {
                if (Entity == null) return;
                OnIsMotherChanging(ref value);
                if (!object.Equals(Entity.IsMother, value))
                {
                    Entity.IsMother = value;
                    AddConditionalIsDirty();
                    OnIsMotherChanged();
                }
                RaisePropertyChanged(() => IsMother);
            }
        }

        /// <summary>
        /// - Gets or Sets DaughterDueCount property value from entity (as wrapper value).
        /// </summary>
        /// <value>
        /// DaughterDueCount.
        /// </value>
        public Int32 DaughterDueCount
        {
            get
            { return (Entity == null) ? default(Int32) : Entity.DaughterDueCount; }
            set
            {
                if (Entity == null) return;
                OnDaughterDueCountChanging(ref value);
                if (!object.Equals(Entity.DaughterDueCount, value))
                {
                    Entity.DaughterDueCount = value;
                    AddConditionalIsDirty();
                    OnDaughterDueCountChanged();
                }
                RaisePropertyChanged(() => DaughterDueCount);
            }
        }

        #endregion Entity properties

        #region View Model Properties

        /// <summary>
        /// Gets or sets the inspection due.
        /// </summary>
        /// <value>
        /// The inspection due.
        /// </value>
        public LandingPageDetails InspectionDue
        {
            get
            {
                return _inspectionDue;
            }
            set
            {
                Set(() => InspectionDue, ref _inspectionDue, value);
            }
        }

        /// <summary>
        /// Gets or sets the PSC inspection.
        /// </summary>
        /// <value>
        /// The PSC inspection.
        /// </value>
        public LandingPageDetails PSCInspection
        {
            get
            {
                return _PSCInspection;
            }
            set
            {
                Set(() => PSCInspection, ref _PSCInspection, value);
            }
        }

        /// <summary>
        /// Gets or sets the PSC open inspection.
        /// </summary>
        /// <value>
        /// The PSC open inspection.
        /// </value>
        public LandingPageDetails PSCOpenInspection
        {
            get
            {
                return _PSCOpenInspection;
            }
            set
            {
                Set(() => PSCOpenInspection, ref _PSCOpenInspection, value);
            }
        }

        /// <summary>
        /// Gets or sets the OMV inspection.
        /// </summary>
        /// <value>
        /// The OMV inspection.
        /// </value>
        public LandingPageDetails OMVInspection
        {
            get
            {
                return _OMVInspection;
            }
            set
            {
                Set(() => OMVInspection, ref _OMVInspection, value);
            }
        }

        /// <summary>
        /// Gets or sets the OMV open inspection.
        /// </summary>
        /// <value>
        /// The OMV open inspection.
        /// </value>
        public LandingPageDetails OMVOpenInspection
        {
            get
            {
                return _OMVOpenInspection;
            }
            set
            {
                Set(() => OMVOpenInspection, ref _OMVOpenInspection, value);
            }
        }

        /// <summary>
        /// Gets or sets the vir inspection.
        /// </summary>
        /// <value>
        /// The vir inspection.
        /// </value>
        public LandingPageDetails VIRInspection
        {
            get
            {
                return _VIRInspection;
            }
            set
            {
                Set(() => VIRInspection, ref _VIRInspection, value);
            }
        }

        /// <summary>
        /// Gets or sets the vir open inspection.
        /// </summary>
        /// <value>
        /// The vir open inspection.
        /// </value>
        public LandingPageDetails VIROpenInspection
        {
            get
            {
                return _VIROpenInspection;
            }
            set
            {
                Set(() => VIROpenInspection, ref _VIROpenInspection, value);
            }
        }

        /// <summary>
        /// Gets or sets the vir last inspection.
        /// </summary>
        /// <value>
        /// The vir last inspection.
        /// </value>
        public LandingPageDetails VIRLastInspection
        {
            get
            {
                return _VIRLastInspection;
            }
            set
            {
                Set(() => VIRLastInspection, ref _VIRLastInspection, value);
            }
        }

        /// <summary>
        /// Gets or sets the detention detail.
        /// </summary>
        /// <value>
        /// The detention detail.
        /// </value>
        public LandingPageDetails DetentionDetail
        {
            get
            {
                return _detentionDetail;
            }
            set
            {
                Set(() => DetentionDetail, ref _detentionDetail, value);
            }
        }

        /// <summary>
        /// Gets or sets the inspection overdue.
        /// </summary>
        /// <value>
        /// The inspection overdue.
        /// </value>
        public LandingPageDetails InspectionOverdue
        {
            get
            {
                return _inspectionOverdue;
            }
            set
            {
                Set(() => InspectionOverdue, ref _inspectionOverdue, value);
            }
        }

        /// <summary>
        /// Gets or sets the inspection never done.
        /// </summary>
        /// <value>
        /// The inspection never done.
        /// </value>
        public LandingPageDetails InspectionNeverDone
        {
            get
            {
                return _inspectionNeverDone;
            }
            set
            {
                Set(() => InspectionNeverDone, ref _inspectionNeverDone, value);
            }
        }

        /// <summary>
        /// Gets or sets the Inspection Finding Outstanding.
        /// </summary>
        /// <value>
        /// The Inspection Finding Outstanding.
        /// </value>
        public LandingPageDetails InspectionFindingOutstanding
        {
            get
            {
                return _inspectionFindingOutstanding;
            }
            set
            {
                Set(() => InspectionFindingOutstanding, ref _inspectionFindingOutstanding, value);
            }
        }

        /// <summary>
        /// Gets or sets the Inspection Finding Overdue.
        /// </summary>
        /// <value>
        /// The Inspection Finding Overdue.
        /// </value>
        public LandingPageDetails InspectionFindingOverdue
        {
            get
            {
                return _inspectionFindingOverdue;
            }
            set
            {
                Set(() => InspectionFindingOverdue, ref _inspectionFindingOverdue, value);
            }
        }

        /// <summary>
        /// Gets or sets the DaughterInspection Finding Outstanding.
        /// </summary>
        /// <value>
        /// The DaughterInspection Finding Outstanding.
        /// </value>
        public LandingPageDetails DaughterInspectionFindingOutstanding
        {
            get
            {
                return _daughterInspectionFindingOutstanding;
            }
            set
            {
                Set(() => DaughterInspectionFindingOutstanding, ref _daughterInspectionFindingOutstanding, value);
            }
        }

        /// <summary>
        /// Gets or sets the DaughterInspection Finding Overdue.
        /// </summary>
        /// <value>
        /// The DaughterInspection Finding Overdue.
        /// </value>
        public LandingPageDetails DaughterInspectionFindingOverdue
        {
            get
            {
                return _daughterInspectionFindingOverdue;
            }
            set
            {
                Set(() => DaughterInspectionFindingOverdue, ref _daughterInspectionFindingOverdue, value);
            }
        }

        /// <summary>
        /// Gets or sets the  pending closure by office.
        /// </summary>
        /// <value>
        /// The  pending closure by office.
        /// </value>
        public LandingPageDetails PendingClosureByOffice
        {
            get
            {
                return _pendingClosureByOffice;
            }
            set
            {
                Set(() => PendingClosureByOffice, ref _pendingClosureByOffice, value);
            }
        }

        /// <summary>
        /// Gets or sets the audit inspection finding outstanding.
        /// </summary>
        /// <value>
        /// The audit inspection finding outstanding.
        /// </value>
        public LandingPageDetails AuditInspectionFindingOutstanding
        {
            get
            {
                return _auditInspectionFindingOutstanding;
            }
            set
            {
                Set(() => AuditInspectionFindingOutstanding, ref _auditInspectionFindingOutstanding, value);
            }
        }

        /// <summary>
        /// Gets or sets the audit inspection finding overdue.
        /// </summary>
        /// <value>
        /// The audit inspection finding overdue.
        /// </value>
        public LandingPageDetails AuditInspectionFindingOverdue
        {
            get
            {
                return _auditInspectionFindingOverdue;
            }
            set
            {
                Set(() => AuditInspectionFindingOverdue, ref _auditInspectionFindingOverdue, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is due selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is due selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsDueSelected
        {
            get
            {
                return _isDueSelected;
            }
            set
            {
                Set(() => IsDueSelected, ref _isDueSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is OMV selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is OMV selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsOMVSelected
        {
            get
            {
                return _isOMVSelected;
            }
            set
            {
                Set(() => IsOMVSelected, ref _isOMVSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is PSC selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is PSC selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsPSCSelected
        {
            get
            {
                return _isPSCSelected;
            }
            set
            {
                Set(() => IsPSCSelected, ref _isPSCSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is open OMV selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is open OMV selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsOpenOMVSelected
        {
            get
            {
                return _isOpenOMVSelected;
            }
            set
            {
                Set(() => IsOpenOMVSelected, ref _isOpenOMVSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is open PSC selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is open PSC selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsOpenPSCSelected
        {
            get
            {
                return _isOpenPSCSelected;
            }
            set
            {
                Set(() => IsOpenPSCSelected, ref _isOpenPSCSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is VIR selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is VIR selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsVIRSelected
        {
            get
            {
                return _isVIRSelected;
            }
            set
            {
                Set(() => IsVIRSelected, ref _isVIRSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is open VIR selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is open VIR selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsOpenVIRSelected
        {
            get
            {
                return _isOpenVIRSelected;
            }
            set
            {
                Set(() => IsOpenVIRSelected, ref _isOpenVIRSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is open inspection selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is open inspection selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsOpenInspectionSelected
        {
            get
            {
                return _isOpenInspectionSelected;
            }
            set
            {
                Set(() => IsOpenInspectionSelected, ref _isOpenInspectionSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is overdue selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is overdue selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsOverdueSelected
        {
            get
            {
                return _isOverdueSelected;
            }
            set
            {
                Set(() => IsOverdueSelected, ref _isOverdueSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets the audit pending closure by office.
        /// </summary>
        /// <value>
        /// The audit pending closure by office.
        /// </value>
        public LandingPageDetails AuditPendingClosureByOffice
        {
            get
            {
                return _auditPendingClosureByOffice;
            }
            set
            {
                Set(() => AuditPendingClosureByOffice, ref _auditPendingClosureByOffice, value);
            }
        }

        /// <summary>
        /// Gets or sets the open actions count.
        /// </summary>
        /// <value>
        /// The open actions count.
        /// </value>
        public LandingPageDetails OpenActionsCount
        {
            get
            {
                return _openActionsCount;
            }
            set
            {
                Set(() => OpenActionsCount, ref _openActionsCount, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is daughter craft inspection selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is daughter craft inspection selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsDaughterCraftInspectionSelected
        {
            get
            {
                return _isDaughterCraftInspectionSelected;
            }
            set
            {
                Set(() => IsDaughterCraftInspectionSelected, ref _isDaughterCraftInspectionSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets the coc inspection due.
        /// </summary>
        /// <value>
        /// The coc inspection due.
        /// </value>
        public LandingPageDetails CocInspectionDue
        {
            get
            {
                return _cocInspectionDue;
            }
            set
            {
                Set(() => CocInspectionDue, ref _cocInspectionDue, value);
            }
        }

        /// <summary>
        /// Gets or sets the coc inspection overdue.
        /// </summary>
        /// <value>
        /// The coc inspection overdue.
        /// </value>
        public LandingPageDetails CocInspectionOverdue
        {
            get
            {
                return _cocInspectionOverdue;
            }
            set
            {
                Set(() => CocInspectionOverdue, ref _cocInspectionOverdue, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is coc selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is coc selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsCOCSelected
        {
            get
            {
                return _isCOCSelected;
            }
            set
            {
                Set(() => IsCOCSelected, ref _isCOCSelected, value);
            }
        }

        #endregion View Model Properties

        #region Command

        #region VesselMasterCommand

        private RelayCommand _vesselMasterCommand;

        public RelayCommand VesselMasterCommand
        {
            get
            {
                // Created on the first read and reused afterwards. Cleanup clears the field, so a
                // read after Cleanup builds a new command. No CanExecute delegate is given, so the
                // command always reports that it can execute.
                return _vesselMasterCommand
                       ?? (_vesselMasterCommand = new RelayCommand(ShowSeniorOfficerDetail));
            }
        }

        #endregion VesselMasterCommand

        #region ViewVOIDetailsCommand

        private RelayCommand _viewVOIDetailsCommand;

        public RelayCommand ViewVOIDetailsCommand
        {
            get
            {
                // Lazily built like the other commands. It runs ViewVOIDetails, which needs only
                // VesselId.
                return _viewVOIDetailsCommand
                       ?? (_viewVOIDetailsCommand = new RelayCommand(ViewVOIDetails));
            }
        }

        #endregion ViewVOIDetailsCommand

        #region NavigateVoyageReportingCommand

        private RelayCommand _navigateVoyageReportingCommand;

        public RelayCommand NavigateVoyageReportingCommand
        {
            get
            {
                // Lazily built and cached until Cleanup clears it. Each execution reads the vessel
                // fields and the current time afresh.
                return _navigateVoyageReportingCommand
                       ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport));
            }
        }

        #endregion NavigateVoyageReportingCommand

        #endregion Command

        #region Constructors

        public InspectionManagerDashboardResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionManagerDashboardResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so anything it prepares is in place before the
            // tiles are built. This constructor wraps a newly created, empty response and passes
            // true as the third base argument, where the entity constructor passes false.
            OnCreated();
            OnInitialised();
        }

        #endregion Constructors

        #region Initilization methods

        /// <summary>
        /// Runs once per instance from a constructor and must not run twice, because Dictionary.Add
        /// throws ArgumentException on a key that is already present. For each of the three detail
        /// blocks it either builds tiles from that block's counts, with a Type and the shared
        /// Paramters, or assigns an empty block and builds zero-valued fallback tiles. After that
        /// it sets HasOtherRatings and starts the daughter-craft work.
        /// </summary>
        private void OnInitialised()
        {
            // VesselBuiltDate may be null here. The result is stored once and is not refreshed.
            VesselAge = Model.SharedFunctions.CalculateVesselAge(VesselBuiltDate);

            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }

            // These three keys go into the dictionary that every data-backed tile holds. The
            // VesselId and VesselName stored are their values at this moment, and
            // IsVesselClickedKey is always true.
            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", VesselName);
            Paramters.Add("IsVesselClickedKey", true);

            if (InspectionDetail != null)
            {
                // Each tile copies one count into ValueData and points CommandData at
                // ActionMethod. A click therefore flips that tile's arrow and is forwarded to
                // ActionCommandMethod with the tile, whose Type tells the owner which figure was
                // clicked.
                InspectionDue = new LandingPageDetails
                {
                    ValueData = InspectionDetail.InspectionDueCount,
                    CommandData = ActionMethod,
                    Description = "Due",
                    ToolTip = "Number of Inspections/Audits due in the timescale selected in the tool bar",
                    Type = Data.Enumerations.InspectionDashboardType.InspectionDueType,
                    ParametersData = Paramters
                };

                InspectionOverdue = new LandingPageDetails
                {
                    ValueData = InspectionDetail.InspectionOverdueCount,
                    CommandData = ActionMethod,
                    Description = "Overdue",
                    ToolTip = "Number of Inspections/Audits over their due date (late)",
                    Type = Data.Enumerations.InspectionDashboardType.InspectionOverdueType,
                    ParametersData = Paramters
                };

                InspectionNeverDone = new LandingPageDetails
                {
                    ValueData = InspectionDetail.InspectionNeverDoneCount,
                    CommandData = ActionMethod,
                    Description = "Never Done",
                    ToolTip = "Number of mandatory Inspections/Audits that have never been done.",
                    Type = Data.Enumerations.InspectionDashboardType.InspectionNeverDoneType,
                    ParametersData = Paramters
                };
            }
            else
            {
                // A fresh detail block replaces the null one through the entity-backed setter, so
                // later readers of InspectionDetail find an object instead of null. Its
                // TotalInPeriodCount is set to zero explicitly.
                InspectionDetail = new InspectionDashboardDetail();
                InspectionDetail.TotalInPeriodCount = 0;

                // Fallback tiles show zero and still send clicks through ActionMethod. They carry
                // no Type or ParametersData, so the owner receives a tile with those members at
                // whatever LandingPageDetails gives them by default.
                InspectionDue = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Due",
                    ToolTip = "Number of Inspections/Audits due in the timescale selected in the tool bar"
                };

                InspectionOverdue = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Overdue",
                    ToolTip = "Number of Inspections/Audits over their due date (late)"
                };

                InspectionNeverDone = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Never Done",
                    ToolTip = "Number of mandatory Inspections/Audits that have never been done."
                };
            }

            // This block supplies counts for three groups of tiles: inspections with findings,
            // findings on daughter craft, and audits with findings. Each group also has a
            // pending-closure tile.
            if (InspectionFindingDetail != null)
            {
                InspectionFindingOutstanding = new LandingPageDetails
                {
                    ValueData = InspectionFindingDetail.InspectionFindingOutstandingCount,
                    CommandData = ActionMethod,
                    Description = "With Find. O/S",
                    ToolTip = "Number of inspections with open findings",
                    Type = Data.Enumerations.InspectionDashboardType.InspectionFindingOutstandingType,
                    ParametersData = Paramters
                };

                InspectionFindingOverdue = new LandingPageDetails
                {
                    ValueData = InspectionFindingDetail.InspectionFindingOverdueCount,
                    CommandData = ActionMethod,
                    Description = "With Find. O/D",
                    ToolTip = "Number of inspections with finding that are over their due date (late)",
                    Type = Data.Enumerations.InspectionDashboardType.InspectionFindingOverdueType,
                    ParametersData = Paramters
                };

                // The daughter-craft tiles use the daughter counts. Unlike most fallbacks, their
                // zero-valued versions in the null branch keep the same Type and ParametersData.
                DaughterInspectionFindingOutstanding = new LandingPageDetails
                {
                    ValueData = InspectionFindingDetail.DaughterOutstandingFindingCount,
                    CommandData = ActionMethod,
                    Description = "Outstanding",
                    ToolTip = "Daughter Crafts Outstanding Findings",
                    Type = Data.Enumerations.InspectionDashboardType.DaughterInspectionFindingOutstandingType,
                    ParametersData = Paramters
                };

                DaughterInspectionFindingOverdue = new LandingPageDetails
                {
                    ValueData = InspectionFindingDetail.DaughterOverdueFindingCount,
                    CommandData = ActionMethod,
                    Description = "Overdue",
                    ToolTip = "Daughter Crafts Overdue Findings",
                    Type = Data.Enumerations.InspectionDashboardType.DaughterInspectionFindingOverdueType,
                    ParametersData = Paramters
                };

                // The inspection and audit pending-closure tiles are built the same way but from
                // separate counts and with separate Types, so the owner can tell them apart by
                // Type.
                PendingClosureByOffice = new LandingPageDetails
                {
                    ValueData = InspectionFindingDetail.PendingClosureCount,
                    CommandData = ActionMethod,
                    Description = "Pending Closure",
                    ToolTip = "Number of inspections with all their findings closed but still open",
                    Type = Data.Enumerations.InspectionDashboardType.PendingClosureByOfficeType,
                    ParametersData = Paramters
                };

                AuditInspectionFindingOutstanding = new LandingPageDetails
                {
                    ValueData = InspectionFindingDetail.InspectionAuditFindingOutstandingCount,
                    CommandData = ActionMethod,
                    Description = "With Find. O/S",
                    ToolTip = "Number of audits with open findings",
                    Type = Data.Enumerations.InspectionDashboardType.AuditInspectionFindingOutstandingType,
                    ParametersData = Paramters
                };
                AuditInspectionFindingOverdue = new LandingPageDetails
                {
                    ValueData = InspectionFindingDetail.InspectionAuditFindingOverdueCount,
                    CommandData = ActionMethod,
                    Description = "With Find. O/D",
                    ToolTip = "Number of audits with finding that are over their due date (late)",
                    Type = Data.Enumerations.InspectionDashboardType.AuditInspectionFindingOverdueType,
                    ParametersData = Paramters
                };

                AuditPendingClosureByOffice = new LandingPageDetails
                {
                    ValueData = InspectionFindingDetail.AuditPendingClosureCount,
                    CommandData = ActionMethod,
                    Description = "Pending Closure",
                    ToolTip = "Number of audits with all their findings closed but still open",
                    Type = Data.Enumerations.InspectionDashboardType.AuditPendingClosureByOfficeType,
                    ParametersData = Paramters
                };

                // This tile's CommandData is a lambda that does nothing. A click on it neither
                // flips its arrow nor reaches ActionCommandMethod, unlike every other tile built
                // from data.
                OpenActionsCount = new LandingPageDetails
                {
                    ValueData = InspectionFindingDetail.OpenActionsCount,
                    CommandData = p => { },
                    Description = "Open Action",
                    ToolTip = "Total number of findings with open actions",
                    Type = Data.Enumerations.InspectionDashboardType.FindingsOpenActionType,
                    ParametersData = Paramters
                };
            }
            else
            {
                // The empty finding block gets its two totals set to zero before the fallback
                // tiles are built.
                InspectionFindingDetail = new InspectionDashboardFindingDetail();
                InspectionFindingDetail.TotalInspectionAuditCount = 0;
                InspectionFindingDetail.TotalInspectionCountWithoutAudit = 0;

                InspectionFindingOutstanding = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "With Find. O/S",
                    ToolTip = "Number of inspections with open findings"
                };

                InspectionFindingOverdue = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "With Find. O/D",
                    ToolTip = "Number of inspections with finding that are over their due date (late)"
                };

                // These two fallbacks differ from the others in this branch: they keep Type and
                // the shared Paramters, so a click on a zero daughter tile reaches the owner in
                // the same form as a data-backed one.
                DaughterInspectionFindingOutstanding = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Outstanding",
                    ToolTip = "Daughter Crafts Outstanding Findings",
                    Type = Data.Enumerations.InspectionDashboardType.DaughterInspectionFindingOutstandingType,
                    ParametersData = Paramters
                };

                DaughterInspectionFindingOverdue = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Overdue",
                    ToolTip = "Daughter Crafts Overdue Findings",
                    Type = Data.Enumerations.InspectionDashboardType.DaughterInspectionFindingOverdueType,
                    ParametersData = Paramters
                };

                PendingClosureByOffice = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Pending Closure",
                    ToolTip = "Number of inspections with all their findings closed but still open"
                };

                AuditInspectionFindingOutstanding = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "With Find. O/S",
                    ToolTip = "Number of audits with open findings"
                };

                AuditInspectionFindingOverdue = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "With Find. O/D",
                    ToolTip = "Number of audits with finding that are over their due date (late)"
                };

                AuditPendingClosureByOffice = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Pending Closure",
                    ToolTip = "Number of audits with all their findings closed but still open"
                };
                OpenActionsCount = new LandingPageDetails
                {
                    ValueData = InspectionFindingDetail.AuditPendingClosureCount,
                    CommandData = ActionMethod,
                    Description = "Open Action",
                    ToolTip = "Total number of findings with open actions",
                    ParametersData = Paramters
                };
            }

            if (InspectionStatisticDetail != null)
            {
                // The tooltip spells out the division behind the figure, using the raw totals. For
                // a risk total of 12 over 4 OMV inspections it reads: Total OMV Risk Rating (12) /
                // (Total OMV Inspections (4).
                AvgRiskTooltip = "Total OMV Risk Rating (" + InspectionStatisticDetail.TotalOMVRiskRating.ToString() + ") / " +
                       "(Total OMV Inspections (" + InspectionStatisticDetail.TotalOmvInspectionCount.ToString() + ")";

                PscDefRateTooltip = "Total PSC Findings (" + InspectionStatisticDetail.TotalPSCFindingCount.ToString() + ") / " +
                       "(Total PSC Inspections (" + InspectionStatisticDetail.TotalPscInspectionCount.ToString() + ")";

                OmvDefRateTooltip = "Total OMV Findings (" + InspectionStatisticDetail.TotalOMVFindingCount.ToString() + ") / " +
                       "(Total OMV Inspections (" + InspectionStatisticDetail.TotalOmvInspectionCount.ToString() + ")";

                // PSC, OMV and VIR each get one tile for inspections in the period and one for
                // open inspections. Each of these tiles has its own InspectionDashboardType, and
                // all of them share Paramters.
                PSCInspection = new LandingPageDetails
                {
                    ValueData = InspectionStatisticDetail.TotalPscInspectionCount,
                    CommandData = ActionMethod,
                    Description = "Inspections",
                    ToolTip = "Number of Port State Control inspections in selected period",
                    Type = Data.Enumerations.InspectionDashboardType.InspectionPSCType,
                    ParametersData = Paramters
                };

                OMVInspection = new LandingPageDetails
                {
                    ValueData = InspectionStatisticDetail.TotalOmvInspectionCount,
                    CommandData = ActionMethod,
                    Description = "Inspections",
                    ToolTip = "Number of Oil Major Vetting  inspections in period",
                    Type = Data.Enumerations.InspectionDashboardType.InspectionOMVType,
                    ParametersData = Paramters
                };

                // Detention counts come from the same statistics block as the PSC inspection count
                // and are offered as a separate tile with their own Type.
                DetentionDetail = new LandingPageDetails
                {
                    ValueData = InspectionStatisticDetail.PSCDetaintionCount,
                    CommandData = ActionMethod,
                    Description = "Detention",
                    ToolTip = "Number of Port State Control detentions in period",
                    Type = Data.Enumerations.InspectionDashboardType.DetentionType,
                    ParametersData = Paramters
                };

                PSCOpenInspection = new LandingPageDetails
                {
                    ValueData = InspectionStatisticDetail.OpenPSCInspectionCount,
                    CommandData = ActionMethod,
                    Description = "Open Inspections",
                    ToolTip = "Number of Open inspections in selected period",
                    Type = Data.Enumerations.InspectionDashboardType.OpenInspectionPSCType,
                    ParametersData = Paramters
                };

                OMVOpenInspection = new LandingPageDetails
                {
                    ValueData = InspectionStatisticDetail.OpenOMVInspectionCount,
                    CommandData = ActionMethod,
                    Description = "Open Inspections",
                    ToolTip = "Number of Open inspections in selected period",
                    Type = Data.Enumerations.InspectionDashboardType.OpenInspectionOMVType,
                    ParametersData = Paramters
                };

                VIRInspection = new LandingPageDetails
                {
                    ValueData = InspectionStatisticDetail.TotalVIRInspectionCount,
                    CommandData = ActionMethod,
                    Description = "Inspections",
                    ToolTip = "Number of Vessel Inspection Report inspections in period",
                    Type = Data.Enumerations.InspectionDashboardType.InspectionVIRType,
                    ParametersData = Paramters
                };

                VIROpenInspection = new LandingPageDetails
                {
                    ValueData = InspectionStatisticDetail.OpenVIRInspectionCount,
                    CommandData = ActionMethod,
                    Description = "Open Inspections",
                    ToolTip = "Number of Open inspections in selected period",
                    Type = Data.Enumerations.InspectionDashboardType.OpenInspectionVIRType,
                    ParametersData = Paramters
                };

                // Unlike the count tiles, this one carries the last VIR inspection's Id instead of
                // a ValueData count, and it has no tooltip. The owner can read the Id from the
                // clicked tile.
                VIRLastInspection = new LandingPageDetails
                {
                    Id = InspectionStatisticDetail.LastVIRInspectionId,
                    CommandData = ActionMethod,
                    Description = "Last VIR Inspection",
                    Type = Data.Enumerations.InspectionDashboardType.LastVIRInspection,
                    ParametersData = Paramters
                };

                // The COC tiles are labelled Open and Expired and are fed by the due and overdue
                // COC counts.
                CocInspectionDue = new LandingPageDetails
                {
                    ValueData = InspectionStatisticDetail.CocInspectionDueCount,
                    CommandData = ActionMethod,
                    Description = "Open",
                    ToolTip = "Number of Open inspections",
                    Type = Data.Enumerations.InspectionDashboardType.CocInspectionDueType,
                    ParametersData = Paramters
                };

                CocInspectionOverdue = new LandingPageDetails
                {
                    ValueData = InspectionStatisticDetail.CocInspectionOverdueCount,
                    CommandData = ActionMethod,
                    Description = "Expired",
                    ToolTip = "Number of Inspections over their expiry date",
                    Type = Data.Enumerations.InspectionDashboardType.CocInspectionOverdueType,
                    ParametersData = Paramters
                };
            }
            else
            {
                // With no statistics block, the tooltips keep the same wording with every count
                // shown as 0.
                AvgRiskTooltip = "Total OMV Risk Rating (0) / " +
                     "(Total OMV Inspections (0)";

                PscDefRateTooltip = "Total PSC Findings (0) / " +
                       "(Total PSC Inspections (0)";

                OmvDefRateTooltip = "Total OMV Findings (0) / " +
                       "(Total OMV Inspections (0)";

                // As with the other fallbacks, these zero tiles have no Type or ParametersData
                // set, even though they still call ActionMethod when clicked.
                PSCInspection = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Inspections",
                    ToolTip = "Number of Port State Control inspections in selected period"
                };

                OMVInspection = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Inspections",
                    ToolTip = "Number of Oil Major Vetting  inspections in period"
                };

                DetentionDetail = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Detention",
                    ToolTip = "Number of Port State Control detentions in period"
                };

                PSCOpenInspection = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Open Inspections",
                    ToolTip = "Number of Open inspections in selected period"
                };

                OMVOpenInspection = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Open Inspections",
                    ToolTip = "Number of Open inspections in selected period"
                };

                VIRInspection = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Inspections",
                    ToolTip = "Number of Vessel Inspection Report inspections in period"
                };

                VIROpenInspection = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Open Inspections",
                    ToolTip = "Number of Open inspections in selected period"
                };

                // This fallback sets ValueData to 0 and leaves Id unset, the reverse of the
                // data-backed version.
                VIRLastInspection = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Last VIR Inspection"
                };
                CocInspectionDue = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Open",
                    ToolTip = "Number of Open inspections"
                };

                CocInspectionOverdue = new LandingPageDetails
                {
                    ValueData = 0,
                    CommandData = ActionMethod,
                    Description = "Expired",
                    ToolTip = "Number of Inspections over their expiry date"
                };
            }
            // True when GHGRating has any non-whitespace text or CIIRatingValue has a value,
            // including 0. For example, a GHGRating of one space with CIIRatingValue null gives
            // false, while a null GHGRating with CIIRatingValue 0 gives true.
            _hasOtherRatings = !string.IsNullOrWhiteSpace(GHGRating) || CIIRatingValue.HasValue;
            RaisePropertyChanged(() => HasOtherRatings);

            //Daughter Crafts
            if (IsDaughterCraftApplicable && (IsMother || IsDaugher))
            {
                // IsDaughterCraftApplicable and one of the two flags must both hold, and a vessel
                // flagged as both takes the mother path. The lookup task is kept only in a local
                // and not awaited, so the constructor returns before CraftDetails is set and
                // nothing here observes the task's outcome.
                if (IsMother)
                {
                    Task craftDetailsTask = GetVesselHeaderCraftDetails();
                }
                else if (IsDaugher)
                {
                    // For a daughter, the only header entry needed is its mother. The entity
                    // already names the mother through AssignedToId and AssignedToName, so the
                    // response is assembled locally with no daughter list.
                    var craftResponse = new VesselHeaderCraftDetailsResponse
                    {
                        MotherVessel = new CraftHeaderDetailsResponse
                        {
                            VesselId = AssignedToId,
                            VesselName = AssignedToName
                        }
                    };
                    // NavigateSelectedCraft is passed as the callback, so picking a craft in the
                    // header opens the inspections module for it.
                    CraftDetails = new VesselHeaderCraftDetailsResponseViewModel(craftResponse,
                        NavigationContext, NavigateSelectedCraft, true);
                }
            }
        }



        #endregion Initilization methods

        #region Method



        /// <summary>
        /// Each tile's click flips its arrow and is handed on to the owner.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            // The arrow is flipped first, so the owner's handler sees the tile's new ArrowFlag. A
            // null tile skips the flip but is still forwarded as null.
            ChangeArrowFlag(details);
            RaiseActionCommandMethod(details);
        }

        private void ChangeArrowFlag(LandingPageDetails details)
        {
            if (details != null)
            {
                // Toggles on every click, so two clicks on the same tile return ArrowFlag to its
                // original value.
                details.ArrowFlag = !details.ArrowFlag;
            }
        }

        private void RaiseActionCommandMethod(LandingPageDetails details)
        {
            // With no owner handler attached, including after Cleanup, the click ends with the
            // arrow flip.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod.Invoke(details);
            }
        }

        /// <summary>
        /// Loads the master and chief engineer names on first use only. As the RelayCommand action
        /// it is async void, so the command returns at the first await and the caller cannot wait
        /// for the names to arrive. Busy state is added only when a load is actually attempted.
        /// </summary>
        private async void ShowSeniorOfficerDetail()
        {
            if (_onBoardSeniorOfficer == null)
            {
                AddIsBusy();
                // The current cancellation token is released and a new one created before the
                // call. GetVesselHeaderCraftDetails uses the same pair of helpers.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                try
                {
                    // A cancellation leaves the cache null, so a later run tries again. Other
                    // exceptions are not caught here, but the finally block below still removes
                    // the busy state.
                    _onBoardSeniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, token);

                    // An empty list still fills the cache but leaves both names as they were, so
                    // the names stay unset for the life of this instance.
                    if (_onBoardSeniorOfficer != null && _onBoardSeniorOfficer.Any())
                    {
                        // Each name is the surname, a space, then the forename of the first
                        // officer whose Rank equals the Master key: surname A with forename B
                        // gives "A B". With no matching officer both parts are null and the result
                        // is a single space. The chief engineer's name below follows the same
                        // rule.
                        VesselMasterName = _onBoardSeniorOfficer.Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue()).Select(x => x.SurName).FirstOrDefault() + " " +
                        _onBoardSeniorOfficer.Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue()).Select(x => x.ForeName).FirstOrDefault();

                        ChiefEnggName = _onBoardSeniorOfficer.Where(x => x.Rank == OnBoardCrewRank.ChiefEngineer.GetKeyValue()).Select(x => x.SurName).FirstOrDefault() 
                            + " " +
                        _onBoardSeniorOfficer.Where(x => x.Rank == OnBoardCrewRank.ChiefEngineer.GetKeyValue()).Select(x => x.ForeName).FirstOrDefault();
                    }

                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Busy is released here on every outcome, to match the AddIsBusy call
                    // above.
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Opens the VOI details dialog for this vessel in the current navigation context. VesselId
        /// is the only value placed in the parameter.
        /// </summary>
        private void ViewVOIDetails()
        {
            CommonViewNavigationParameter commonParameters = new CommonViewNavigationParameter();
            commonParameters.VesselId = VesselId;
            VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(NavigationContext, commonParameters);
        }

        private void NavigateVoyageReport()
        {
            // Opens voyage reporting with a two-month filter around now, one month back and one
            // month ahead, keeping the time of day. AddMonths keeps the day of the month but
            // clamps it, so a call made on the 31st ends on the 30th when the following month has
            // 30 days.
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter
            {
                VesselId = VesselId,
                FilterStartDate = DateTime.Now.AddMonths(-1),
                FilterEndDate = DateTime.Now.AddMonths(1),
                VesselDetail = new VesselPreview
                {
                    Id = VesselId,
                    Name = VesselName,
                    VesselBuiltDate = VesselBuiltDate
                }
            });
        }



        /// <summary>
        /// Gets the vessel header craft details.
        /// </summary>
        /// <returns></returns>
        private async Task GetVesselHeaderCraftDetails()
        {
            // Called only from OnInitialised for a mother vessel. A blank VesselId skips the
            // service call and leaves the response null, which ends with CraftDetails set to null.
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();

            VesselHeaderCraftDetailsResponse vesselCraftResponse = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(VesselId))
                {
                    // The token created above is passed along, so a release of the current token
                    // can end this call with an OperationCanceledException, which is swallowed
                    // below.
                    vesselCraftResponse = await VMService.DataService.SSMarineDaughterCraftAPI.GetVesselHeaderCraftDetails(VesselId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            // A header is built only when the response names a mother or at least one daughter. A
            // null mother together with a null or empty daughter list sets CraftDetails to null,
            // exactly as a missing response or a cancelled call does.
            if (vesselCraftResponse != null && (vesselCraftResponse.MotherVessel != null || (vesselCraftResponse.DaughterVessels != null && vesselCraftResponse.DaughterVessels.Any())))
            {
                CraftDetails = new VesselHeaderCraftDetailsResponseViewModel(vesselCraftResponse,
                NavigationContext, NavigateSelectedCraft, true);
            }
            else
            {
                CraftDetails = null;
            }
        }

        /// <summary>
        /// Navigates the selected craft.
        /// </summary>
        /// <param name="selectedCraft">The selected craft.</param>
        private void NavigateSelectedCraft(CraftHeaderDetailsResponseViewModel selectedCraft)
        {
            // A null selection does nothing.
            if (selectedCraft != null)
            {              
                DateTime presentDate = DateTime.Now;

                // The inspections window is the current calendar month: from midnight on the first
                // day to midnight at the start of the last day. The end is found by adding one
                // month to the first day and stepping back one day, so a 30-day month gives day 1
                // through day 30, both at 00:00.
                DateTime inspectionsStartDate = new DateTime(presentDate.Year, presentDate.Month, 1);
                DateTime inspectionsEndDate = inspectionsStartDate.AddMonths(1).AddDays(-1);

                // The selected craft becomes a vessel menu item, and its Identifier is also passed
                // to the parameters as the vessel id.
                UserMenuItem userMenuItem = new UserMenuItem
                {
                    Identifier = selectedCraft.VesselId,
                    DisplayText = selectedCraft.VesselName,
                    UserMenuItemType = UserMenuItemType.Vessel
                };

                // The two middle arguments are null and the last two are empty strings. Only
                // dates, vessel id and menu item carry data.
                InspectionsStartParameters inspectionStartParameters = new InspectionsStartParameters(inspectionsStartDate,
                    inspectionsEndDate, userMenuItem.Identifier, null, null, userMenuItem, "", "");
                
                // These flags mark the start as coming from the vessel dashboard, not overdue and
                // not a vessel click. That is the opposite of the IsVesselClickedKey true placed
                // in Paramters for the tiles.
                inspectionStartParameters.IsOverDue = false;
                inspectionStartParameters.IsFromVesselDashBoard = true;
                inspectionStartParameters.IsVesselClicked = false;

                // Opens the existing inspections view with these parameters, independent of the
                // tile click path and ActionCommandMethod.
                VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(inspectionStartParameters);

            }
        }
        #endregion Method

        public override void Cleanup()
        {
            // Each listed tile and child view model has Cleanup called on it before its backing
            // field is cleared. Because each is null-checked, a second call skips what is already
            // gone.
            if (_inspectionDue != null)
            {
                _inspectionDue.Cleanup();
                _inspectionDue = null;
            }

            if (_inspectionOverdue != null)
            {
                _inspectionOverdue.Cleanup();
                _inspectionOverdue = null;
            }

            if (_inspectionNeverDone != null)
            {
                _inspectionNeverDone.Cleanup();
                _inspectionNeverDone = null;
            }

            if (_inspectionFindingOutstanding != null)
            {
                _inspectionFindingOutstanding.Cleanup();
                _inspectionFindingOutstanding = null;
            }

            if (_inspectionFindingOverdue != null)
            {
                _inspectionFindingOverdue.Cleanup();
                _inspectionFindingOverdue = null;
            }

            if (_pendingClosureByOffice != null)
            {
                _pendingClosureByOffice.Cleanup();
                _pendingClosureByOffice = null;
            }

            if (_auditInspectionFindingOutstanding != null)
            {
                _auditInspectionFindingOutstanding.Cleanup();
                _auditInspectionFindingOutstanding = null;
            }

            if (_auditInspectionFindingOverdue != null)
            {
                _auditInspectionFindingOverdue.Cleanup();
                _auditInspectionFindingOverdue = null;
            }

            if (_auditPendingClosureByOffice != null)
            {
                _auditPendingClosureByOffice.Cleanup();
                _auditPendingClosureByOffice = null;
            }

            if (_VIRInspection != null)
            {
                _VIRInspection.Cleanup();
                _VIRInspection = null;
            }
            if (_VIROpenInspection != null)
            {
                _VIROpenInspection.Cleanup();
                _VIROpenInspection = null;
            }
            if (_VIRLastInspection != null)
            {
                _VIRLastInspection.Cleanup();
                _VIRLastInspection = null;
            }

            if (_vesselSentinelValue != null)
            {
                _vesselSentinelValue.Cleanup();
                _vesselSentinelValue = null;
            }
            // The craft header may still be filled after Cleanup if the background lookup started
            // in OnInitialised finishes later, since assigning CraftDetails does not check whether
            // cleanup has run.
            if (_craftDetails != null)
            {
                _craftDetails.Cleanup();
                _craftDetails = null;
            }

            if (_cocInspectionDue != null)
            {
                _cocInspectionDue.Cleanup();
                _cocInspectionDue = null;
            }

            if (_cocInspectionOverdue != null)
            {
                _cocInspectionOverdue.Cleanup();
                _cocInspectionOverdue = null;
            }

            if (_openActionsCount != null)
            {
                _openActionsCount.Cleanup();
                _openActionsCount = null;
            }

            // Dropping the owner's delegate ends forwarding of tile clicks and stops this view
            // model from keeping the owner's handler reachable.
            ActionCommandMethod = null;

            // Clearing the cached commands means their getters would build new ones on the next
            // read.
            _viewVOIDetailsCommand = null;

            _navigateVoyageReportingCommand = null;

            _vesselMasterCommand = null;

            // The base cleanup runs only after this class has released its own members.
            base.Cleanup();
        }


        /// <summary>
        /// These hooks are called by the entity-backed setters. Each Changing hook gets the
        /// incoming value by ref before the equality check and may replace it. Each Changed hook
        /// runs only after a real change and the dirty step. A hook with no body in any part of the
        /// class does nothing when called.
        /// </summary>
        partial void OnVesselIdChanging(ref String value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref String value);
        partial void OnVesselNameChanged();
        partial void OnVesselDescriptionChanging(ref String value);
        partial void OnVesselDescriptionChanged();
        partial void OnVesselBuiltDateChanging(ref DateTime? value);
        partial void OnVesselBuiltDateChanged();
        partial void OnIsNextPositionAvailableChanging(ref Boolean value);
        partial void OnIsNextPositionAvailableChanged();
        partial void OnVoiRatingValueChanging(ref Int32? value);
        partial void OnVoiRatingValueChanged();
        partial void OnVoiRatingColorChanging(ref String value);
        partial void OnVoiRatingColorChanged();
        partial void OnVoiRatingIdChanging(ref String value);
        partial void OnVoiRatingIdChanged();
        partial void OnVoiRatingImpactChanging(ref String value);
        partial void OnVoiRatingImpactChanged();
        partial void OnRightShipValueChanging(ref Decimal? value);
        partial void OnRightShipValueChanged();
        partial void OnGHGRatingChanging(ref String value);
        partial void OnGHGRatingChanged();
        partial void OnGHGRatingBackgroundColorChanging(ref String value);
        partial void OnGHGRatingBackgroundColorChanged();
        partial void OnGHGRatingFontColorChanging(ref String value);
        partial void OnGHGRatingFontColorChanged();
        partial void OnCIIRatingValueChanging(ref Decimal? value);
        partial void OnCIIRatingValueChanged();
        partial void OnCIIRatingGradeChanging(ref String value);
        partial void OnCIIRatingGradeChanged();
        partial void OnCIIRatingColorChanging(ref String value);
        partial void OnCIIRatingColorChanged();
        partial void OnCIIAttainedValueChanging(ref Decimal? value);
        partial void OnCIIAttainedValueChanged();
        partial void OnPLK_ID_RecordTypeChanging(ref String value);
        partial void OnPLK_ID_RecordTypeChanged();
        partial void OnInspectionStatisticDetailChanging(ref InspectionDashboardStatisticDetail value);
        partial void OnInspectionStatisticDetailChanged();
        partial void OnInspectionDetailChanging(ref InspectionDashboardDetail value);
        partial void OnInspectionDetailChanged();
        partial void OnInspectionFindingDetailChanging(ref InspectionDashboardFindingDetail value);
        partial void OnInspectionFindingDetailChanged();
        partial void OnAssignedToNameChanging(ref String value);
        partial void OnAssignedToNameChanged();
        partial void OnAssignedToIdChanging(ref String value);
        partial void OnAssignedToIdChanged();
        partial void OnDaughterCountChanging(ref Int32? value);
        partial void OnDaughterCountChanged();
        partial void OnIsDaugherChanging(ref Boolean value);
        partial void OnIsDaugherChanged();
        partial void OnIsMotherChanging(ref Boolean value);
        partial void OnIsMotherChanged();
        partial void OnDaughterDueCountChanging(ref Int32 value);
        partial void OnDaughterDueCountChanged();
    
        /// <summary>
        /// Initializes a new instance of <see cref="InspectionManagerDashboardResponseViewModel"/> over an existing entity.
        /// </summary>
        public InspectionManagerDashboardResponseViewModel(InspectionManagerDashboardResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Wraps an existing entity and passes false as the third base argument, where the
            // other constructor passes true. The same OnCreated-then-OnInitialised order follows,
            // so the tiles reflect the detail blocks this entity already carries, and any null
            // block is replaced in the entity with an empty one.
            OnCreated();
            OnInitialised();
        }
}
}
