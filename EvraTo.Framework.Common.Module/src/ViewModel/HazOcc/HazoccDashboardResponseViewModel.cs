/*
 * Wraps one vessel's HazOcc dashboard entity for binding and turns its counts and breakdown lists
 * into clickable LandingPageDetails tiles. It also drives the arrow pointers, the chart scale, the
 * senior officer flyout and navigation for that vessel. Plain properties read and write straight
 * through to Entity. Each constructor calls OnInitialised once, which copies the counts into tiles
 * that all send clicks through ActionMethod to the ActionCommandMethod handler the owning view
 * model sets. The tiles share one Paramters dictionary, and SetArrowsPointers, HideAllArrows and
 * SetGraphPlotting act on the tiles and monthly summaries after construction, while Cleanup nulls
 * those tiles, so HideAllArrows must not run after it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Unity;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using HazoccType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.HazoccType;
namespace EvraTo.Framework.Common.Module.ViewModel.HazOcc
{
    /// <summary>
    /// Represents view model for HazoccDashboardResponse.
    /// </summary>
    public partial class HazoccDashboardResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.HazOcc.HazoccDashboardResponse>
    {
        /// <summary>
        /// Upper bound of the chart axis. SetGraphPlotting sets it to 20 or to a larger multiple of
        /// 4, so it always equals four MajorStep units.
        /// </summary>
        private int _maxValue;
        /// <summary>
        /// Gap between major axis labels. SetGraphPlotting starts it at 5 and, when the data needs
        /// more room, sets it to the rounded-up quarter of the largest monthly count.
        /// </summary>
        private int _majorStep;
        /// <summary>
        /// Pointer flags for the tile groups. For a tile that has a Type, SetArrowsPointers turns
        /// on at most one of these, because each flag checks a different set of types.
        /// </summary>
        private bool _isIncidentTypeOpened;
        private bool _isAccidentTypeOpened;
        private bool _isThirdPartyTypeOpened;
        private bool _isPassengerTypeOpened;
        private bool _isClassificationsTypeOpened;
        private bool _isSecondClassificationTypeOpened;
        private bool _isOpenItemsOpened;
        private bool _isPendingActionsOpened;
        private bool _isDaughterCraftReportsOpened;
        private bool _isDaughterCraftActionsOpened;
        private bool _isStatisticsArrowOpened;
        private bool _isStatisticsSecondArrowOpened;
        /// <summary>
        /// Cached officer list. Once it holds a list, even an empty one, ShowSeniorOfficerDetail
        /// makes no further service call. A failed or cancelled call leaves it null, so the next
        /// command tries again.
        /// </summary>
        private List<OnboardSeniorOfficer> _onBoardSeniorOfficer;
        private string _vesselMasterName;
        private string _chiefEnggName;
        /// <summary>
        /// Navigation parameters handed to most tiles by reference in OnInitialised. The tiles keep
        /// that instance even if this field is later replaced.
        /// </summary>
        private Dictionary<string, object> _paramters;
        private bool _isSelected;
        private int _vesselAge;
        private bool _isChecked;
        private bool _isMedicalFatalityOpened;
        private bool _isIllnessOpened;
        private VesselSentinelScoreResponseViewModel _vesselSentinelValue;
        /// <summary>
        /// List tiles built in OnInitialised. Each collection is created there before its loop
        /// runs, so an entity with no entries still gives an empty collection rather than null.
        /// </summary>
        private SpecialisedObservableCollection<LandingPageDetails> _openIncidentLandingDetails;
        private SpecialisedObservableCollection<LandingPageDetails> _environmentalIncidents;
        private SpecialisedObservableCollection<LandingPageDetails> _openAccidentLandingDetails;
        private SpecialisedObservableCollection<LandingPageDetails> _thirdPartyAccidentLandingDetails;
        private SpecialisedObservableCollection<LandingPageDetails> _passengerAccidentLandingDetails;
        /// <summary>
        /// Single tiles, each built once in OnInitialised from a count copied at that moment. The
        /// LTI and TRC tiles stay null when no accident entry matches their short code.
        /// </summary>
        private LandingPageDetails _safeConditionDetails;
        private LandingPageDetails _unsafeActDetails;
        private LandingPageDetails _unsafeConditionDetails;
        private LandingPageDetails _openItems;
        private LandingPageDetails _openActions;
        private LandingPageDetails _nearMissDetails;
        private LandingPageDetails _tRCDetails;
        private LandingPageDetails _ltiDetails;
        private LandingPageDetails _mexpHrsDetails;
        private LandingPageDetails _myReviewsObj;
        private LandingPageDetails _crewMedicalFatality;
        private SpecialisedObservableCollection<LandingPageDetails> _illnessClassifications;
        /// <summary>
        /// Mother or daughter craft links. For a mother vessel this is filled only after the
        /// service call completes, and it is set to null when the call returns no links.
        /// </summary>
        private VesselHeaderCraftDetailsResponseViewModel _craftDetails;
        private LandingPageDetails _daughterCraftOpenActions;
        private LandingPageDetails _daughterCraftOpenReports;
        private LandingPageDetails _daughterCraftOpenOfficeRev;

        /// <summary>
        /// Set by the owning view model. It receives a tile when that tile is acted on through
        /// ActionMethod.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// Gets or sets VesselId
        /// Refers to the HazoccDashboardResponse.VesselId.
        /// Is Nullable
        /// </summary>
        public string VesselId
        {
            get
            {
                // With no entity, every wrapped getter falls back to a default: null for
                // references and nullable types, and 0 or false for plain values. A zero read here
                // cannot show whether an entity exists.
                return base.Entity != null ? base.Entity.VesselId : null;
            }
            set
            {
                // Every wrapped property follows the same rule. The Changing hook may replace the
                // value by ref. The entity is written and marked dirty only when the value really
                // differs. Change notification is raised either way, and nothing happens while
                // Entity is null.
                if (base.Entity != null)
                {
                    // The hook runs before the comparison. If it rewrites the value to the one
                    // already stored, the setter treats it as no change and skips the entity write
                    // and the dirty mark.
                    OnVesselIdChanging(ref value);
                    // object.Equals on two strings compares them ordinally. A change of letter
                    // case alone, such as "abc" to "ABC", therefore counts as a change and marks
                    // the entity dirty.
                    if (!object.Equals(base.Entity.VesselId, value))
                    {
                        // The id is copied into Paramters and into each illness tile's dictionary
                        // only during OnInitialised, so a later write leaves those copies holding
                        // the old id. The service calls and navigation methods read this property
                        // at the time they run.
                        base.Entity.VesselId = value;
                        // The dirty mark comes before OnVesselIdChanged, so the Changed hook runs
                        // after the entity already holds the new value.
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets VesselName
        /// Refers to the HazoccDashboardResponse.VesselName.
        /// Is Nullable
        /// </summary>
        public string VesselName
        {
            get
            {
                return base.Entity != null ? base.Entity.VesselName : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!object.Equals(base.Entity.VesselName, value))
                    {
                        // Like the id, the name is copied into tile parameters only at
                        // initialisation. Voyage report navigation and the daughter craft link
                        // read it live.
                        base.Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets VesselDescription
        /// Refers to the HazoccDashboardResponse.VesselDescription.
        /// Is Nullable
        /// </summary>
        public string VesselDescription
        {
            get
            {
                return base.Entity != null ? base.Entity.VesselDescription : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnVesselDescriptionChanging(ref value);
                    if (!object.Equals(base.Entity.VesselDescription, value))
                    {
                        base.Entity.VesselDescription = value;
                        AddConditionalIsDirty();
                        OnVesselDescriptionChanged();
                    }
                    RaisePropertyChanged(() => VesselDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets VesselBuiltDate
        /// Refers to the HazoccDashboardResponse.VesselBuiltDate.
        /// Is Nullable
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            get
            {
                return base.Entity == null ? null : base.Entity.VesselBuiltDate;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnVesselBuiltDateChanging(ref value);
                    if (!object.Equals(base.Entity.VesselBuiltDate, value))
                    {
                        // The new built date is passed in the VesselPreview when navigating to
                        // voyage reporting, but VesselAge keeps the age worked out during
                        // initialisation.
                        base.Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                        OnVesselBuiltDateChanged();
                    }
                    RaisePropertyChanged(() => VesselBuiltDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets IsNextPositionAvailable
        /// Refers to the HazoccDashboardResponse.IsNextPositionAvailable.
        /// </summary>
        public bool IsNextPositionAvailable
        {
            get
            {
                // Without an entity this reads false, so VesselPosition shows KPI.Blank.
                return base.Entity != null ? base.Entity.IsNextPositionAvailable : false;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnIsNextPositionAvailableChanging(ref value);
                    if (!object.Equals(base.Entity.IsNextPositionAvailable, value))
                    {
                        // VesselPosition has no backing field and works out its value from this
                        // property each time it is read.
                        base.Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                        OnIsNextPositionAvailableChanged();
                    }
                    RaisePropertyChanged(() => IsNextPositionAvailable);
                }
            }
        }

        /// <summary>
        /// Gets or sets VoiRatingValue
        /// Refers to the HazoccDashboardResponse.VoiRatingValue.
        /// Is Nullable
        /// </summary>
        public int? VoiRatingValue
        {
            get
            {
                return base.Entity == null ? null : base.Entity.VoiRatingValue;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnVoiRatingValueChanging(ref value);
                    // Both int? values are boxed before comparing. Two nulls count as equal, and
                    // null differs from 0, so setting 0 over a null rating marks the entity dirty.
                    if (!object.Equals(base.Entity.VoiRatingValue, value))
                    {
                        base.Entity.VoiRatingValue = value;
                        AddConditionalIsDirty();
                        OnVoiRatingValueChanged();
                    }
                    RaisePropertyChanged(() => VoiRatingValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets VoiRatingColor
        /// Refers to the HazoccDashboardResponse.VoiRatingColor.
        /// Is Nullable
        /// </summary>
        public string VoiRatingColor
        {
            get
            {
                return base.Entity != null ? base.Entity.VoiRatingColor : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnVoiRatingColorChanging(ref value);
                    if (!object.Equals(base.Entity.VoiRatingColor, value))
                    {
                        base.Entity.VoiRatingColor = value;
                        AddConditionalIsDirty();
                        OnVoiRatingColorChanged();
                    }
                    RaisePropertyChanged(() => VoiRatingColor);
                }
            }
        }

        /// <summary>
        /// Gets or sets VoiRatingId
        /// Refers to the HazoccDashboardResponse.VoiRatingId.
        /// Is Nullable
        /// </summary>
        public string VoiRatingId
        {
            get
            {
                return base.Entity != null ? base.Entity.VoiRatingId : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnVoiRatingIdChanging(ref value);
                    if (!object.Equals(base.Entity.VoiRatingId, value))
                    {
                        base.Entity.VoiRatingId = value;
                        AddConditionalIsDirty();
                        OnVoiRatingIdChanged();
                    }
                    RaisePropertyChanged(() => VoiRatingId);
                }
            }
        }

        /// <summary>
        /// Gets or sets VoiRatingImpact
        /// Refers to the HazoccDashboardResponse.VoiRatingImpact.
        /// Is Nullable
        /// </summary>
        public string VoiRatingImpact
        {
            get
            {
                return base.Entity != null ? base.Entity.VoiRatingImpact : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnVoiRatingImpactChanging(ref value);
                    if (!object.Equals(base.Entity.VoiRatingImpact, value))
                    {
                        base.Entity.VoiRatingImpact = value;
                        AddConditionalIsDirty();
                        OnVoiRatingImpactChanged();
                    }
                    RaisePropertyChanged(() => VoiRatingImpact);
                }
            }
        }

        /// <summary>
        /// Gets or sets RightShipValue
        /// Refers to the HazoccDashboardResponse.RightShipValue.
        /// Is Nullable
        /// </summary>
        public decimal? RightShipValue
        {
            get
            {
                return base.Entity == null ? null : base.Entity.RightShipValue;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnRightShipValueChanging(ref value);
                    // Decimal values compare by number, not by scale. For example, 1.0 over a
                    // stored 1.00 counts as equal and does not mark the entity dirty.
                    if (!object.Equals(base.Entity.RightShipValue, value))
                    {
                        base.Entity.RightShipValue = value;
                        AddConditionalIsDirty();
                        OnRightShipValueChanged();
                    }
                    RaisePropertyChanged(() => RightShipValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets GHGRating
        /// Refers to the HazoccDashboardResponse.GHGRating.
        /// Is Nullable
        /// </summary>
        public string GHGRating
        {
            get
            {
                return base.Entity != null ? base.Entity.GHGRating : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnGHGRatingChanging(ref value);
                    if (!object.Equals(base.Entity.GHGRating, value))
                    {
                        base.Entity.GHGRating = value;
                        AddConditionalIsDirty();
                        OnGHGRatingChanged();
                    }
                    RaisePropertyChanged(() => GHGRating);
                }
            }
        }

        /// <summary>
        /// Gets or sets GHGRatingBackgroundColor
        /// Refers to the HazoccDashboardResponse.GHGRatingBackgroundColor.
        /// Is Nullable
        /// </summary>
        public string GHGRatingBackgroundColor
        {
            get
            {
                return base.Entity != null ? base.Entity.GHGRatingBackgroundColor : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnGHGRatingBackgroundColorChanging(ref value);
                    if (!object.Equals(base.Entity.GHGRatingBackgroundColor, value))
                    {
                        base.Entity.GHGRatingBackgroundColor = value;
                        AddConditionalIsDirty();
                        OnGHGRatingBackgroundColorChanged();
                    }
                    RaisePropertyChanged(() => GHGRatingBackgroundColor);
                }
            }
        }

        /// <summary>
        /// Gets or sets GHGRatingFontColor
        /// Refers to the HazoccDashboardResponse.GHGRatingFontColor.
        /// Is Nullable
        /// </summary>
        public string GHGRatingFontColor
        {
            get
            {
                return base.Entity != null ? base.Entity.GHGRatingFontColor : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnGHGRatingFontColorChanging(ref value);
                    if (!object.Equals(base.Entity.GHGRatingFontColor, value))
                    {
                        base.Entity.GHGRatingFontColor = value;
                        AddConditionalIsDirty();
                        OnGHGRatingFontColorChanged();
                    }
                    RaisePropertyChanged(() => GHGRatingFontColor);
                }
            }
        }

        /// <summary>
        /// Gets or sets CIIRatingValue
        /// Refers to the HazoccDashboardResponse.CIIRatingValue.
        /// Is Nullable
        /// </summary>
        public decimal? CIIRatingValue
        {
            get
            {
                return base.Entity == null ? null : base.Entity.CIIRatingValue;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnCIIRatingValueChanging(ref value);
                    // Nullable decimals compare the same way: two nulls are equal, and null
                    // against 0 is a change.
                    if (!object.Equals(base.Entity.CIIRatingValue, value))
                    {
                        base.Entity.CIIRatingValue = value;
                        AddConditionalIsDirty();
                        OnCIIRatingValueChanged();
                    }
                    RaisePropertyChanged(() => CIIRatingValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets CIIRatingGrade
        /// Refers to the HazoccDashboardResponse.CIIRatingGrade.
        /// Is Nullable
        /// </summary>
        public string CIIRatingGrade
        {
            get
            {
                return base.Entity != null ? base.Entity.CIIRatingGrade : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnCIIRatingGradeChanging(ref value);
                    if (!object.Equals(base.Entity.CIIRatingGrade, value))
                    {
                        base.Entity.CIIRatingGrade = value;
                        AddConditionalIsDirty();
                        OnCIIRatingGradeChanged();
                    }
                    RaisePropertyChanged(() => CIIRatingGrade);
                }
            }
        }

        /// <summary>
        /// Gets or sets CIIRatingColor
        /// Refers to the HazoccDashboardResponse.CIIRatingColor.
        /// Is Nullable
        /// </summary>
        public string CIIRatingColor
        {
            get
            {
                return base.Entity != null ? base.Entity.CIIRatingColor : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnCIIRatingColorChanging(ref value);
                    if (!object.Equals(base.Entity.CIIRatingColor, value))
                    {
                        base.Entity.CIIRatingColor = value;
                        AddConditionalIsDirty();
                        OnCIIRatingColorChanged();
                    }
                    RaisePropertyChanged(() => CIIRatingColor);
                }
            }
        }

        /// <summary>
        /// Gets or sets CIIAttainedValue
        /// Refers to the HazoccDashboardResponse.CIIAttainedValue.
        /// Is Nullable
        /// </summary>
        public decimal? CIIAttainedValue
        {
            get
            {
                return base.Entity == null ? null : base.Entity.CIIAttainedValue;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnCIIAttainedValueChanging(ref value);
                    if (!object.Equals(base.Entity.CIIAttainedValue, value))
                    {
                        base.Entity.CIIAttainedValue = value;
                        AddConditionalIsDirty();
                        OnCIIAttainedValueChanged();
                    }
                    RaisePropertyChanged(() => CIIAttainedValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets PLKIDRecordType
        /// Refers to the HazoccDashboardResponse.PLKIDRecordType.
        /// Is Nullable
        /// </summary>
        public string PLKIDRecordType
        {
            get
            {
                return base.Entity != null ? base.Entity.PLKIDRecordType : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnPLKIDRecordTypeChanging(ref value);
                    if (!object.Equals(base.Entity.PLKIDRecordType, value))
                    {
                        base.Entity.PLKIDRecordType = value;
                        AddConditionalIsDirty();
                        OnPLKIDRecordTypeChanged();
                    }
                    RaisePropertyChanged(() => PLKIDRecordType);
                }
            }
        }

        /// <summary>
        /// Gets or sets LtifCount
        /// Refers to the HazoccDashboardResponse.LtifCount.
        /// </summary>
        public decimal LtifCount
        {
            get
            {
                // The getter returns 0M both for a stored zero and for a missing entity, so a zero
                // cannot show which case applies.
                return base.Entity != null ? base.Entity.LtifCount : 0M;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnLtifCountChanging(ref value);
                    // As with other decimals, 2.50 over a stored 2.5 is no change, so the Changed
                    // hook does not run.
                    if (!object.Equals(base.Entity.LtifCount, value))
                    {
                        base.Entity.LtifCount = value;
                        AddConditionalIsDirty();
                        OnLtifCountChanged();
                    }
                    RaisePropertyChanged(() => LtifCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets TrcfCount
        /// Refers to the HazoccDashboardResponse.TrcfCount.
        /// </summary>
        public decimal TrcfCount
        {
            get
            {
                return base.Entity != null ? base.Entity.TrcfCount : 0M;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnTrcfCountChanging(ref value);
                    if (!object.Equals(base.Entity.TrcfCount, value))
                    {
                        base.Entity.TrcfCount = value;
                        AddConditionalIsDirty();
                        OnTrcfCountChanged();
                    }
                    RaisePropertyChanged(() => TrcfCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets MexpHrs
        /// Refers to the HazoccDashboardResponse.MexpHrs.
        /// </summary>
        public decimal MexpHrs
        {
            get
            {
                // This value is converted to double and copied into MexpHrsDetails.DecimalValue
                // once, during initialisation.
                return base.Entity != null ? base.Entity.MexpHrs : 0M;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnMexpHrsChanging(ref value);
                    if (!object.Equals(base.Entity.MexpHrs, value))
                    {
                        // A later write here does not reach MexpHrsDetails, whose DecimalValue was
                        // copied when the tiles were built.
                        base.Entity.MexpHrs = value;
                        AddConditionalIsDirty();
                        OnMexpHrsChanged();
                    }
                    RaisePropertyChanged(() => MexpHrs);
                }
            }
        }

        /// <summary>
        /// Gets or sets NearMissCount
        /// Refers to the HazoccDashboardResponse.NearMissCount.
        /// </summary>
        public int NearMissCount
        {
            get
            {
                return base.Entity != null ? base.Entity.NearMissCount : 0;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnNearMissCountChanging(ref value);
                    if (!object.Equals(base.Entity.NearMissCount, value))
                    {
                        // NearMissDetails took a copy of this count in OnInitialised, so the tile
                        // keeps showing the old number after this write.
                        base.Entity.NearMissCount = value;
                        AddConditionalIsDirty();
                        OnNearMissCountChanged();
                    }
                    RaisePropertyChanged(() => NearMissCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets UnsafeActCount
        /// Refers to the HazoccDashboardResponse.UnsafeActCount.
        /// </summary>
        public int UnsafeActCount
        {
            get
            {
                return base.Entity != null ? base.Entity.UnsafeActCount : 0;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnUnsafeActCountChanging(ref value);
                    if (!object.Equals(base.Entity.UnsafeActCount, value))
                    {
                        // UnsafeActDetails copied this count at initialisation and is not
                        // refreshed by this setter.
                        base.Entity.UnsafeActCount = value;
                        AddConditionalIsDirty();
                        OnUnsafeActCountChanged();
                    }
                    RaisePropertyChanged(() => UnsafeActCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets SafeActConditionCount
        /// Refers to the HazoccDashboardResponse.SafeActConditionCount.
        /// </summary>
        public int SafeActConditionCount
        {
            get
            {
                return base.Entity != null ? base.Entity.SafeActConditionCount : 0;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnSafeActConditionCountChanging(ref value);
                    if (!object.Equals(base.Entity.SafeActConditionCount, value))
                    {
                        // SafeConditionDetails, the Positive Observations tile, reads this count
                        // only while the tiles are being built.
                        base.Entity.SafeActConditionCount = value;
                        AddConditionalIsDirty();
                        OnSafeActConditionCountChanged();
                    }
                    RaisePropertyChanged(() => SafeActConditionCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets MyReviewsCount
        /// Refers to the HazoccDashboardResponse.MyReviewsCount.
        /// </summary>
        public int MyReviewsCount
        {
            get
            {
                return base.Entity != null ? base.Entity.MyReviewsCount : 0;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnMyReviewsCountChanging(ref value);
                    if (!object.Equals(base.Entity.MyReviewsCount, value))
                    {
                        // MyReviewsObj copied this count when it was built, so the Office Reviews
                        // tile does not follow later writes.
                        base.Entity.MyReviewsCount = value;
                        AddConditionalIsDirty();
                        OnMyReviewsCountChanged();
                    }
                    RaisePropertyChanged(() => MyReviewsCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets NearMissSummary
        /// Refers to the HazoccDashboardResponse.NearMissSummary.
        /// Is Nullable
        /// </summary>
        public IncidentMonthSummary NearMissSummary
        {
            get
            {
                return base.Entity != null ? base.Entity.NearMissSummary : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnNearMissSummaryChanging(ref value);
                    if (!object.Equals(base.Entity.NearMissSummary, value))
                    {
                        // SetGraphPlotting reads the summaries only when it is called, so the
                        // chart scale reflects a new summary only after another call.
                        base.Entity.NearMissSummary = value;
                        AddConditionalIsDirty();
                        OnNearMissSummaryChanged();
                    }
                    RaisePropertyChanged(() => NearMissSummary);
                }
            }
        }

        /// <summary>
        /// Gets or sets UnSafeSummary
        /// Refers to the HazoccDashboardResponse.UnSafeSummary.
        /// Is Nullable
        /// </summary>
        public IncidentMonthSummary UnSafeSummary
        {
            get
            {
                return base.Entity != null ? base.Entity.UnSafeSummary : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnUnSafeSummaryChanging(ref value);
                    if (!object.Equals(base.Entity.UnSafeSummary, value))
                    {
                        // The unsafe series is the second one SetGraphPlotting checks, and it is
                        // compared against the running maximum left by the safe series.
                        base.Entity.UnSafeSummary = value;
                        AddConditionalIsDirty();
                        OnUnSafeSummaryChanged();
                    }
                    RaisePropertyChanged(() => UnSafeSummary);
                }
            }
        }

        /// <summary>
        /// Gets or sets SafeSummary
        /// Refers to the HazoccDashboardResponse.SafeSummary.
        /// Is Nullable
        /// </summary>
        public IncidentMonthSummary SafeSummary
        {
            get
            {
                return base.Entity != null ? base.Entity.SafeSummary : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnSafeSummaryChanging(ref value);
                    if (!object.Equals(base.Entity.SafeSummary, value))
                    {
                        // The safe series is the first one SetGraphPlotting checks against the
                        // starting value of 20.
                        base.Entity.SafeSummary = value;
                        AddConditionalIsDirty();
                        OnSafeSummaryChanged();
                    }
                    RaisePropertyChanged(() => SafeSummary);
                }
            }
        }

        /// <summary>
        /// Gets or sets LtiCount
        /// Refers to the HazoccDashboardResponse.LtiCount.
        /// </summary>
        public int LtiCount
        {
            get
            {
                return base.Entity != null ? base.Entity.LtiCount : 0;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnLtiCountChanging(ref value);
                    if (!object.Equals(base.Entity.LtiCount, value))
                    {
                        // LTIDetails takes its number from the matching OpenAccidentDetails entry,
                        // not from this count.
                        base.Entity.LtiCount = value;
                        AddConditionalIsDirty();
                        OnLtiCountChanged();
                    }
                    RaisePropertyChanged(() => LtiCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets TrcCount
        /// Refers to the HazoccDashboardResponse.TrcCount.
        /// </summary>
        public int TrcCount
        {
            get
            {
                return base.Entity != null ? base.Entity.TrcCount : 0;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnTrcCountChanging(ref value);
                    if (!object.Equals(base.Entity.TrcCount, value))
                    {
                        // TRCDetails is filled from the accident entry whose short code matches
                        // TRC, so this count does not feed that tile.
                        base.Entity.TrcCount = value;
                        AddConditionalIsDirty();
                        OnTrcCountChanged();
                    }
                    RaisePropertyChanged(() => TrcCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets UnSafeCondtionCount
        /// Refers to the HazoccDashboardResponse.UnSafeCondtionCount.
        /// </summary>
        public int UnSafeCondtionCount
        {
            get
            {
                return base.Entity != null ? base.Entity.UnSafeCondtionCount : 0;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnUnSafeCondtionCountChanging(ref value);
                    if (!object.Equals(base.Entity.UnSafeCondtionCount, value))
                    {
                        // UnsafeConditionDetails copied this count at initialisation and is not
                        // updated by this setter.
                        base.Entity.UnSafeCondtionCount = value;
                        AddConditionalIsDirty();
                        OnUnSafeCondtionCountChanged();
                    }
                    RaisePropertyChanged(() => UnSafeCondtionCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets OpenItemsCount
        /// Refers to the HazoccDashboardResponse.OpenItemsCount.
        /// </summary>
        public int OpenItemsCount
        {
            get
            {
                return base.Entity != null ? base.Entity.OpenItemsCount : 0;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnOpenItemsCountChanging(ref value);
                    if (!object.Equals(base.Entity.OpenItemsCount, value))
                    {
                        // The OpenItems tile holds the value this property had during
                        // OnInitialised.
                        base.Entity.OpenItemsCount = value;
                        AddConditionalIsDirty();
                        OnOpenItemsCountChanged();
                    }
                    RaisePropertyChanged(() => OpenItemsCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets CrewFatalityMedicalCount
        /// Refers to the HazoccDashboardResponse.CrewFatalityMedicalCount.
        /// </summary>
        public int CrewFatalityMedicalCount
        {
            get
            {
                return base.Entity != null ? base.Entity.CrewFatalityMedicalCount : 0;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnCrewFatalityMedicalCountChanging(ref value);
                    if (!object.Equals(base.Entity.CrewFatalityMedicalCount, value))
                    {
                        // CrewMedicalFatality copied this count when built. Its pointer is
                        // IsMedicalFatalityOpened.
                        base.Entity.CrewFatalityMedicalCount = value;
                        AddConditionalIsDirty();
                        OnCrewFatalityMedicalCountChanged();
                    }
                    RaisePropertyChanged(() => CrewFatalityMedicalCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets PassengerMexpHrs
        /// Refers to the HazoccDashboardResponse.PassengerMexpHrs.
        /// </summary>
        public decimal PassengerMexpHrs
        {
            get
            {
                return base.Entity != null ? base.Entity.PassengerMexpHrs : 0M;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnPassengerMexpHrsChanging(ref value);
                    if (!object.Equals(base.Entity.PassengerMexpHrs, value))
                    {
                        base.Entity.PassengerMexpHrs = value;
                        AddConditionalIsDirty();
                        OnPassengerMexpHrsChanged();
                    }
                    RaisePropertyChanged(() => PassengerMexpHrs);
                }
            }
        }

        /// <summary>
        /// Gets or sets WelnerenId
        /// Refers to the HazoccDashboardResponse.WelnerenId.
        /// Is Nullable
        /// </summary>
        public string WelnerenId
        {
            get
            {
                return base.Entity != null ? base.Entity.WelnerenId : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnWelnerenIdChanging(ref value);
                    if (!object.Equals(base.Entity.WelnerenId, value))
                    {
                        base.Entity.WelnerenId = value;
                        AddConditionalIsDirty();
                        OnWelnerenIdChanged();
                    }
                    RaisePropertyChanged(() => WelnerenId);
                }
            }
        }

        /// <summary>
        /// Gets or sets ManagementStartDate
        /// Refers to the HazoccDashboardResponse.ManagementStartDate.
        /// Is Nullable
        /// </summary>
        public DateTime? ManagementStartDate
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ManagementStartDate;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnManagementStartDateChanging(ref value);
                    if (!object.Equals(base.Entity.ManagementStartDate, value))
                    {
                        base.Entity.ManagementStartDate = value;
                        AddConditionalIsDirty();
                        OnManagementStartDateChanged();
                    }
                    RaisePropertyChanged(() => ManagementStartDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets ManagementEndDate
        /// Refers to the HazoccDashboardResponse.ManagementEndDate.
        /// Is Nullable
        /// </summary>
        public DateTime? ManagementEndDate
        {
            get
            {
                return base.Entity == null ? null : base.Entity.ManagementEndDate;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnManagementEndDateChanging(ref value);
                    if (!object.Equals(base.Entity.ManagementEndDate, value))
                    {
                        base.Entity.ManagementEndDate = value;
                        AddConditionalIsDirty();
                        OnManagementEndDateChanged();
                    }
                    RaisePropertyChanged(() => ManagementEndDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets HasVesselLeftManagement
        /// Refers to the HazoccDashboardResponse.HasVesselLeftManagement.
        /// </summary>
        public bool HasVesselLeftManagement
        {
            get
            {
                return base.Entity != null ? base.Entity.HasVesselLeftManagement : false;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnHasVesselLeftManagementChanging(ref value);
                    if (!object.Equals(base.Entity.HasVesselLeftManagement, value))
                    {
                        base.Entity.HasVesselLeftManagement = value;
                        AddConditionalIsDirty();
                        OnHasVesselLeftManagementChanged();
                    }
                    RaisePropertyChanged(() => HasVesselLeftManagement);
                }
            }
        }

        /// <summary>
        /// Gets or sets PendingActionsCount
        /// Refers to the HazoccDashboardResponse.PendingActionsCount.
        /// </summary>
        public int PendingActionsCount
        {
            get
            {
                return base.Entity != null ? base.Entity.PendingActionsCount : 0;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnPendingActionsCountChanging(ref value);
                    if (!object.Equals(base.Entity.PendingActionsCount, value))
                    {
                        // This count feeds the OpenActions tile, titled Pending Actions, but only
                        // the value present at initialisation.
                        base.Entity.PendingActionsCount = value;
                        AddConditionalIsDirty();
                        OnPendingActionsCountChanged();
                    }
                    RaisePropertyChanged(() => PendingActionsCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets AssignedToName
        /// Refers to the HazoccDashboardResponse.AssignedToName.
        /// Is Nullable
        /// </summary>
        public string AssignedToName
        {
            get
            {
                return base.Entity != null ? base.Entity.AssignedToName : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnAssignedToNameChanging(ref value);
                    if (!object.Equals(base.Entity.AssignedToName, value))
                    {
                        // For a daughter vessel, OnInitialised uses this name as the mother link's
                        // display name. A later write does not rebuild CraftDetails.
                        base.Entity.AssignedToName = value;
                        AddConditionalIsDirty();
                        OnAssignedToNameChanged();
                    }
                    RaisePropertyChanged(() => AssignedToName);
                }
            }
        }

        /// <summary>
        /// Gets or sets AssignedToId
        /// Refers to the HazoccDashboardResponse.AssignedToId.
        /// Is Nullable
        /// </summary>
        public string AssignedToId
        {
            get
            {
                return base.Entity != null ? base.Entity.AssignedToId : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnAssignedToIdChanging(ref value);
                    if (!object.Equals(base.Entity.AssignedToId, value))
                    {
                        // For a daughter vessel this id becomes the mother link's VesselId, and it
                        // is the id used when that link is selected for navigation.
                        base.Entity.AssignedToId = value;
                        AddConditionalIsDirty();
                        OnAssignedToIdChanged();
                    }
                    RaisePropertyChanged(() => AssignedToId);
                }
            }
        }

        /// <summary>
        /// Gets or sets DaughterCount
        /// Refers to the HazoccDashboardResponse.DaughterCount.
        /// Is Nullable
        /// </summary>
        public int? DaughterCount
        {
            get
            {
                return base.Entity == null ? null : base.Entity.DaughterCount;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnDaughterCountChanging(ref value);
                    if (!object.Equals(base.Entity.DaughterCount, value))
                    {
                        base.Entity.DaughterCount = value;
                        AddConditionalIsDirty();
                        OnDaughterCountChanged();
                    }
                    RaisePropertyChanged(() => DaughterCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets IsDaugher
        /// Refers to the HazoccDashboardResponse.IsDaugher.
        /// </summary>
        public bool IsDaugher
        {
            get
            {
                return base.Entity != null ? base.Entity.IsDaugher : false;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnIsDaugherChanging(ref value);
                    if (!object.Equals(base.Entity.IsDaugher, value))
                    {
                        // Read only during OnInitialised to choose the craft link path, so
                        // changing it afterwards does not rebuild CraftDetails.
                        base.Entity.IsDaugher = value;
                        AddConditionalIsDirty();
                        OnIsDaugherChanged();
                    }
                    RaisePropertyChanged(() => IsDaugher);
                }
            }
        }

        /// <summary>
        /// Gets or sets IsMother
        /// Refers to the HazoccDashboardResponse.IsMother.
        /// </summary>
        public bool IsMother
        {
            get
            {
                return base.Entity != null ? base.Entity.IsMother : false;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnIsMotherChanging(ref value);
                    if (!object.Equals(base.Entity.IsMother, value))
                    {
                        // IsMother is tested before IsDaugher when the craft links are built, so
                        // this flag wins when both are true.
                        base.Entity.IsMother = value;
                        AddConditionalIsDirty();
                        OnIsMotherChanged();
                    }
                    RaisePropertyChanged(() => IsMother);
                }
            }
        }

        /// <summary>
        /// Gets or sets DaughterVesselOpenReportsCount
        /// Refers to the HazoccDashboardResponse.DaughterVesselOpenReportsCount.
        /// Is Nullable
        /// </summary>
        public int? DaughterVesselOpenReportsCount
        {
            get
            {
                return base.Entity == null ? null : base.Entity.DaughterVesselOpenReportsCount;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnDaughterVesselOpenReportsCountChanging(ref value);
                    if (!object.Equals(base.Entity.DaughterVesselOpenReportsCount, value))
                    {
                        // Copied into DaughterCraftOpenReports at initialisation, where a null
                        // count becomes 0 through Convert.ToInt32.
                        base.Entity.DaughterVesselOpenReportsCount = value;
                        AddConditionalIsDirty();
                        OnDaughterVesselOpenReportsCountChanged();
                    }
                    RaisePropertyChanged(() => DaughterVesselOpenReportsCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets DaughterVesselOfficeRevCount
        /// Refers to the HazoccDashboardResponse.DaughterVesselOfficeRevCount.
        /// Is Nullable
        /// </summary>
        public int? DaughterVesselOfficeRevCount
        {
            get
            {
                return base.Entity == null ? null : base.Entity.DaughterVesselOfficeRevCount;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnDaughterVesselOfficeRevCountChanging(ref value);
                    if (!object.Equals(base.Entity.DaughterVesselOfficeRevCount, value))
                    {
                        // Feeds DaughterCraftOpenOfficeRev once. A null count is shown as 0 on
                        // that tile.
                        base.Entity.DaughterVesselOfficeRevCount = value;
                        AddConditionalIsDirty();
                        OnDaughterVesselOfficeRevCountChanged();
                    }
                    RaisePropertyChanged(() => DaughterVesselOfficeRevCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets DaughterVesselOpenActionsCount
        /// Refers to the HazoccDashboardResponse.DaughterVesselOpenActionsCount.
        /// Is Nullable
        /// </summary>
        public int? DaughterVesselOpenActionsCount
        {
            get
            {
                return base.Entity == null ? null : base.Entity.DaughterVesselOpenActionsCount;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnDaughterVesselOpenActionsCountChanging(ref value);
                    if (!object.Equals(base.Entity.DaughterVesselOpenActionsCount, value))
                    {
                        // Feeds DaughterCraftOpenActions once during OnInitialised. Null is shown
                        // as 0.
                        base.Entity.DaughterVesselOpenActionsCount = value;
                        AddConditionalIsDirty();
                        OnDaughterVesselOpenActionsCountChanged();
                    }
                    RaisePropertyChanged(() => DaughterVesselOpenActionsCount);
                }
            }
        }


        #region Additional Properties



        /// <summary>
        /// Gets or sets MaxValue
        /// </summary>
        public int MaxValue
        {
            get { return _maxValue; }
            // MaxValue and MajorStep are plain stored values with no link to the entity.
            // SetGraphPlotting computes them from the monthly summaries.
            set { Set(() => MaxValue, ref _maxValue, value); }
        }

        /// <summary>
        /// Gets or sets MajorStep
        /// </summary>
        public int MajorStep
        {
            get { return _majorStep; }
            set { Set(() => MajorStep, ref _majorStep, value); }
        }
        /// <summary>
        /// Gets or sets IsIncidentTypeOpened
        /// </summary>
        public bool IsIncidentTypeOpened
        {
            get { return _isIncidentTypeOpened; }
            set
            {
                // True only after SetArrowsPointers receives an OpenIncidents tile whose ArrowFlag
                // is set.
                Set(() => IsIncidentTypeOpened, ref _isIncidentTypeOpened, value);
            }
        }
        /// <summary>
        /// Gets or sets IsAccidentTypeOpened
        /// </summary>
        public bool IsAccidentTypeOpened
        {
            get { return _isAccidentTypeOpened; }
            set
            {
                // True only for an OpenAccidents tile with ArrowFlag set, that is, an accident
                // entry that carried an ImcId.
                Set(() => IsAccidentTypeOpened, ref _isAccidentTypeOpened, value);
            }
        }
        /// <summary>
        /// Gets or sets IsThirdPartyTypeOpened
        /// </summary>
        public bool IsThirdPartyTypeOpened
        {
            get { return _isThirdPartyTypeOpened; }
            set
            {
                // Turned on for a ThirdPartyAccidents tile with ArrowFlag set, and also for a
                // flagged tile that has no Type.
                Set(() => IsThirdPartyTypeOpened, ref _isThirdPartyTypeOpened, value);
            }
        }

        /// <summary>
        /// Gets or sets IsPassengerTypeOpened
        /// </summary>
        public bool IsPassengerTypeOpened
        {
            get { return _isPassengerTypeOpened; }
            set
            {
                // Turned on for a PassengerAccidents tile with ArrowFlag set, and also for a
                // flagged tile with no Type.
                Set(() => IsPassengerTypeOpened, ref _isPassengerTypeOpened, value);
            }
        }
        /// <summary>
        /// Gets or sets IsClassificationsTypeOpened
        /// </summary>
        public bool IsClassificationsTypeOpened
        {
            get { return _isClassificationsTypeOpened; }
            set
            {
                // Shared by the UnSafetyActs and SafetyActs tiles, so either one opens this
                // pointer.
                Set(() => IsClassificationsTypeOpened, ref _isClassificationsTypeOpened, value);
            }
        }
        /// <summary>
        /// Gets or sets IsSecondClassificationTypeOpened
        /// </summary>
        public bool IsSecondClassificationTypeOpened
        {
            get { return _isSecondClassificationTypeOpened; }
            set
            {
                // Shared by the NearMiss and UnSafetyConditions tiles.
                Set(() => IsSecondClassificationTypeOpened, ref _isSecondClassificationTypeOpened, value);
            }
        }

        /// <summary>
        /// Gets or sets IsOpenItemsOpened
        /// </summary>
        public bool IsOpenItemsOpened
        {
            get { return _isOpenItemsOpened; }
            set
            {
                // Opened by the OpenItems tile or by MyReviewsObj, whose Type is OfficeReviews.
                Set(() => IsOpenItemsOpened, ref _isOpenItemsOpened, value);
            }
        }
        /// <summary>
        /// Gets or sets IsPendingActionsOpened
        /// </summary>
        public bool IsPendingActionsOpened
        {
            get { return _isPendingActionsOpened; }
            set
            {
                // Opened by the OpenActions tile, and also by a flagged tile with no Type.
                Set(() => IsPendingActionsOpened, ref _isPendingActionsOpened, value);
            }
        }

        /// <summary>
        /// Gets or sets IsDaughterCraftReportsOpened
        /// </summary>
        public bool IsDaughterCraftReportsOpened
        {
            get { return _isDaughterCraftReportsOpened; }
            set
            {
                // Shared by the daughter craft Reports and Office Reviews tiles.
                Set(() => IsDaughterCraftReportsOpened, ref _isDaughterCraftReportsOpened, value);
            }
        }

        /// <summary>
        /// Gets or sets IsDaughterCraftActionsOpened
        /// </summary>
        public bool IsDaughterCraftActionsOpened
        {
            get { return _isDaughterCraftActionsOpened; }
            set
            {
                // Opened by the daughter craft Actions tile, and also by a flagged tile with no
                // Type.
                Set(() => IsDaughterCraftActionsOpened, ref _isDaughterCraftActionsOpened, value);
            }
        }

        /// <summary>
        /// Gets or sets IsStatisticsArrowOpened
        /// </summary>
        public bool IsStatisticsArrowOpened
        {
            get { return _isStatisticsArrowOpened; }
            set
            {
                // Opened by either the MExpHs tile or the LTI tile.
                Set(() => IsStatisticsArrowOpened, ref _isStatisticsArrowOpened, value);
            }
        }
        /// <summary>
        /// Gets or sets IsStatisticsSecondArrowOpened
        /// </summary>
        public bool IsStatisticsSecondArrowOpened
        {
            get { return _isStatisticsSecondArrowOpened; }
            set
            {
                // Opened only by the TRC tile with ArrowFlag set.
                Set(() => IsStatisticsSecondArrowOpened, ref _isStatisticsSecondArrowOpened, value);
            }
        }

        /// <summary>
        /// For Showing OnboardSeniorOfficer Detail Flyout
        /// </summary>
        public string VesselMasterName
        {
            // Filled by ShowSeniorOfficerDetail. It stays null until that call returns a non-empty
            // list.
            get { return _vesselMasterName; }
            set { Set(() => VesselMasterName, ref _vesselMasterName, value); }
        }

        /// <summary>
        /// For Showing OnboardSeniorOfficer Detail Flyout
        /// </summary>
        public string ChiefEnggName
        {
            // Set in the same pass as VesselMasterName, from the officers whose Rank matches the
            // chief engineer key.
            get { return _chiefEnggName; }
            set { Set(() => ChiefEnggName, ref _chiefEnggName, value); }
        }

        /// <summary>
        /// Gets Vessel Position Availablity
        /// </summary>
        public KPI VesselPosition
        {
            // Derived from IsNextPositionAvailable. A vessel with a next position shows an active
            // link, otherwise a blank.
            get
            {
                return IsNextPositionAvailable ? KPI.ActiveLink : KPI.Blank;
            }
        }

        /// <summary>
        /// For Details Navigation Parameter
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            // Replacing the dictionary after initialisation does not reach the tiles, which keep
            // the instance they were given.
            set { Set(() => Paramters, ref _paramters, value); }
        }

        /// <summary>
        /// For Selection of VesselComboItem
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        /// <summary>
        /// For Keeping track of Vessel Age
        /// </summary>
        public int VesselAge
        {
            get { return _vesselAge; }
            set { Set(() => VesselAge, ref _vesselAge, value); }
        }

        /// <summary>
        /// Is Vessel Clicked
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // The branch runs only when Set stored a change and the new value is true, that
                // is, when the flag turns from false to true.
                if (Set(() => IsChecked, ref _isChecked, value) && value)
                {
                    Dictionary<string, object> paramters = new Dictionary<string, object> { { "VesselId", VesselId }, { "VesselName", VesselName } };
                }
            }
        }

        /// <summary>
        /// Gets or sets IsMedicalFatalityOpened
        /// </summary>
        public bool IsMedicalFatalityOpened
        {
            get { return _isMedicalFatalityOpened; }
            set
            {
                // Opened only by the CrewMedicalFatality tile with ArrowFlag set.
                Set(() => IsMedicalFatalityOpened, ref _isMedicalFatalityOpened, value);
            }
        }

        /// <summary>
        /// Visible only when at least one third-party entry has a count above zero. A null entity
        /// or list hides it.
        /// </summary>
        public bool IsThirdPartyVisible
        {
            get { return Entity != null && Entity.ThirdPartyAccidentList != null && Entity.ThirdPartyAccidentList.Any(x => x.TotalCount > 0); }
        }
        /// <summary>
        /// Visible only when at least one passenger entry has a count above zero. A null entity or
        /// list hides it.
        /// </summary>
        public bool IsPassengerVisible
        {
            get { return Entity != null && Entity.PassengerAccidentList != null && Entity.PassengerAccidentList.Any(x => x.TotalCount > 0); }
        }
        /// <summary>
        /// Gets or sets IsIllnessOpened
        /// </summary>
        public bool IsIllnessOpened
        {
            get { return _isIllnessOpened; }
            set
            {
                // Opened only by an Illness tile with ArrowFlag set.
                Set(() => IsIllnessOpened, ref _isIllnessOpened, value);
            }
        }

        /// <summary>
        /// Gets or sets VesselSentinelValue
        /// </summary>
        public VesselSentinelScoreResponseViewModel VesselSentinelValue
        {
            get { return _vesselSentinelValue; }
            set { Set(() => VesselSentinelValue, ref _vesselSentinelValue, value); }
        }

        /// <summary>
        /// Gets or sets OpenIncidentLandingDetails
        /// </summary>
        public SpecialisedObservableCollection<LandingPageDetails> OpenIncidentLandingDetails
        {
            get { return _openIncidentLandingDetails; }
            set { Set(() => OpenIncidentLandingDetails, ref _openIncidentLandingDetails, value); }
        }

        /// <summary>
        /// Gets or sets EnvironmentalIncidents
        /// </summary>
        public SpecialisedObservableCollection<LandingPageDetails> EnvironmentalIncidents
        {
            get { return _environmentalIncidents; }
            // After initialisation this holds one tile for each of the four environmental groups,
            // sorted by Description.
            set { Set(() => EnvironmentalIncidents, ref _environmentalIncidents, value); }
        }

        /// <summary>
        /// Gets or sets OpenAccidentLandingDetails
        /// </summary>
        public SpecialisedObservableCollection<LandingPageDetails> OpenAccidentLandingDetails
        {
            get { return _openAccidentLandingDetails; }
            // Only accident entries with an ImcId land here. LTI and TRC entries without one go to
            // LTIDetails and TRCDetails.
            set { Set(() => OpenAccidentLandingDetails, ref _openAccidentLandingDetails, value); }
        }

        /// <summary>
        /// Gets or sets ThirdPartyAccidentLandingDetails
        /// </summary>
        public SpecialisedObservableCollection<LandingPageDetails> ThirdPartyAccidentLandingDetails
        {
            get { return _thirdPartyAccidentLandingDetails; }
            set { Set(() => ThirdPartyAccidentLandingDetails, ref _thirdPartyAccidentLandingDetails, value); }
        }

        /// <summary>
        /// Gets or sets PassengerAccidentLandingDetails
        /// </summary>
        public SpecialisedObservableCollection<LandingPageDetails> PassengerAccidentLandingDetails
        {
            get { return _passengerAccidentLandingDetails; }
            set { Set(() => PassengerAccidentLandingDetails, ref _passengerAccidentLandingDetails, value); }
        }

        /// <summary>
        /// Gets or sets SafeConditionDetails
        /// </summary>
        public LandingPageDetails SafeConditionDetails
        {
            get { return _safeConditionDetails; }
            set { Set(() => SafeConditionDetails, ref _safeConditionDetails, value); }
        }
        /// <summary>
        /// Gets or sets UnsafeActDetails
        /// </summary>
        public LandingPageDetails UnsafeActDetails
        {
            get { return _unsafeActDetails; }
            set { Set(() => UnsafeActDetails, ref _unsafeActDetails, value); }
        }

        /// <summary>
        /// Gets or sets UnsafeConditionDetails
        /// </summary>
        public LandingPageDetails UnsafeConditionDetails
        {
            get { return _unsafeConditionDetails; }
            set { Set(() => UnsafeConditionDetails, ref _unsafeConditionDetails, value); }
        }

        /// <summary>
        /// Gets or sets OpenItems
        /// </summary>
        public LandingPageDetails OpenItems
        {
            get { return _openItems; }
            set { Set(() => OpenItems, ref _openItems, value); }
        }

        /// <summary>
        /// Gets or sets OpenActions
        /// </summary>
        public LandingPageDetails OpenActions
        {
            get { return _openActions; }
            set { Set(() => OpenActions, ref _openActions, value); }
        }

        /// <summary>
        /// Gets or sets NearMissDetails
        /// </summary>
        public LandingPageDetails NearMissDetails
        {
            get { return _nearMissDetails; }
            set { Set(() => NearMissDetails, ref _nearMissDetails, value); }
        }

        /// <summary>
        /// Gets or sets TRCDetails
        /// </summary>
        public LandingPageDetails TRCDetails
        {
            get { return _tRCDetails; }
            // Null when no accident entry without an ImcId has the TRC short code, which is why
            // HideAllArrows checks it before use.
            set { Set(() => TRCDetails, ref _tRCDetails, value); }
        }

        /// <summary>
        /// Gets or sets LTIDetails
        /// </summary>
        public LandingPageDetails LTIDetails
        {
            get { return _ltiDetails; }
            // Null unless an accident entry without an ImcId matched the LTI short code. It shares
            // the first statistics pointer with MExpHs.
            set { Set(() => LTIDetails, ref _ltiDetails, value); }
        }

        /// <summary>
        /// Gets or sets MexpHrsDetails
        /// </summary>
        public LandingPageDetails MexpHrsDetails
        {
            get { return _mexpHrsDetails; }
            set { Set(() => MexpHrsDetails, ref _mexpHrsDetails, value); }
        }

        /// <summary>
        /// Gets or sets MyReviewsObj
        /// </summary>
        public LandingPageDetails MyReviewsObj
        {
            get { return _myReviewsObj; }
            set { Set(() => MyReviewsObj, ref _myReviewsObj, value); }
        }

        /// <summary>
        /// Gets or sets CrewMedicalFatality
        /// </summary>
        public LandingPageDetails CrewMedicalFatality
        {
            get { return _crewMedicalFatality; }
            set { Set(() => CrewMedicalFatality, ref _crewMedicalFatality, value); }
        }

        /// <summary>
        ///  Gets or sets IllnessClassifications
        /// </summary>
        public SpecialisedObservableCollection<LandingPageDetails> IllnessClassifications
        {
            get { return _illnessClassifications; }
            set { Set(() => IllnessClassifications, ref _illnessClassifications, value); }
        }

        /// <summary>
        /// Gets or sets CraftDetails
        /// </summary>
        public VesselHeaderCraftDetailsResponseViewModel CraftDetails
        {
            get { return _craftDetails; }
            // For a mother vessel this is assigned after an awaited service call, so bindings may
            // see null first and the links later.
            set { Set(() => CraftDetails, ref _craftDetails, value); }
        }

        /// <summary>
        /// Gets or sets DaughterCraftOpenActions
        /// </summary>
        public LandingPageDetails DaughterCraftOpenActions
        {
            get { return _daughterCraftOpenActions; }
            // Its pointer is IsDaughterCraftActionsOpened.
            set { Set(() => DaughterCraftOpenActions, ref _daughterCraftOpenActions, value); }
        }

        /// <summary>
        /// Gets or sets DaughterCraftOpenReports
        /// </summary>
        public LandingPageDetails DaughterCraftOpenReports
        {
            get { return _daughterCraftOpenReports; }
            // Its pointer is IsDaughterCraftReportsOpened, shared with the office reviews tile
            // below.
            set { Set(() => DaughterCraftOpenReports, ref _daughterCraftOpenReports, value); }
        }

        /// <summary>
        /// Gets or sets DaughterCraftOpenOfficeRev
        /// </summary>
        public LandingPageDetails DaughterCraftOpenOfficeRev
        {
            get { return _daughterCraftOpenOfficeRev; }
            // Uses the same IsDaughterCraftReportsOpened pointer as the daughter craft Reports
            // tile.
            set { Set(() => DaughterCraftOpenOfficeRev, ref _daughterCraftOpenOfficeRev, value); }
        }


        #endregion

        #region Commands

        private RelayCommand _showSeniorOfficerDetailCommand;
        /// <summary>
        /// Gets ShowSeniorOfficerDetailCommand
        /// </summary>
        public RelayCommand ShowSeniorOfficerDetailCommand
        {
            // Created lazily on first access and then reused.
            get { return _showSeniorOfficerDetailCommand ?? (_showSeniorOfficerDetailCommand = new RelayCommand(ShowSeniorOfficerDetail)); }
        }

        private RelayCommand _viewVOIDetailsCommand;
        /// <summary>
        /// Gets ViewVOIDetailsCommand
        /// </summary>
        public RelayCommand ViewVOIDetailsCommand
        {
            // Opens the VOI details dialog for this vessel through ViewVOIDetails, created on
            // first read and reused.
            get { return _viewVOIDetailsCommand ?? (_viewVOIDetailsCommand = new RelayCommand(ViewVOIDetails)); }
        }

        private RelayCommand _navigateVoyageReportingCommand;
        /// <summary>
        /// Gets NavigateVoyageReportingCommand
        /// </summary>
        public RelayCommand NavigateVoyageReportingCommand
        {
            // Runs NavigateVoyageReport, built on first read and then reused.
            get { return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport)); }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the HazoccDashboardResponseViewModel class.
        /// </summary>
        public HazoccDashboardResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
              : base(new EvraTo.Framework.Common.Model.Marine.HazOcc.HazoccDashboardResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so anything it sets on the entity is already in
            // place when the tiles are built.
            OnCreated();

            // Both constructors end with this call, so each instance builds its tiles and its
            // parameter dictionary exactly once.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the HazoccDashboardResponseViewModel class over a loaded row.
        /// </summary>
        public HazoccDashboardResponseViewModel(EvraTo.Framework.Common.Model.Marine.HazOcc.HazoccDashboardResponse entity, INavigationContext context, bool isStartMarkingDirty)
              : base(entity, context, false, isStartMarkingDirty, true)
        {
            // A loaded entity goes to the base with false as the third argument, where the other
            // constructor passes true with a new entity. The tiles are then built from this
            // entity's counts and lists.
            OnCreated();

            OnInitialised();
        }
        /// <summary>
        /// Builds every tile from the entity's values as they are at this moment. Numbers are
        /// copied rather than bound, so later property writes do not update tiles. It needs Entity
        /// in place and must run only once per instance, because it adds fixed keys with Add.
        /// </summary>
        private void OnInitialised()
        {
            // The age is worked out once, from whatever VesselBuiltDate holds at this point. A
            // later change to the built date does not update VesselAge.
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            // Nothing earlier in the constructor path assigns Paramters unless OnCreated does. A
            // dictionary set there is reused, and it must not already hold the three keys added
            // below.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }
            // Every tile except the illness ones holds this same dictionary instance. A key added
            // here, or later through any tile, is seen by all of them. Calling Add twice with the
            // same key would throw.
            Paramters.Add("VesselId", this.VesselId);
            Paramters.Add("VesselName", this.VesselName);
            // IsVesselClickedKey is always true in the dictionaries built here, including the
            // separate illness dictionaries.
            Paramters.Add("IsVesselClickedKey", true);

            // CommandData points at ActionMethod rather than at ActionCommandMethod itself. A
            // handler the owner attaches after construction therefore still receives clicks from
            // these tiles.
            NearMissDetails = new LandingPageDetails()
            {
                ValueData = NearMissCount,
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = "Near Miss",
                ToolTip = "Near Miss",
                Type = HazoccType.NearMiss,
                ParametersData = Paramters
            };
            // Type decides which pointer a click can open. SafetyActs shares
            // IsClassificationsTypeOpened with the UnSafetyActs tile below.
            SafeConditionDetails = new LandingPageDetails()
            {
                ValueData = SafeActConditionCount,
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = "Positive Observations",
                ToolTip = "Positive Observations",
                Type = HazoccType.SafetyActs,
                ParametersData = Paramters
            };
            UnsafeActDetails = new LandingPageDetails()
            {
                ValueData = UnsafeActCount,
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Type = HazoccType.UnSafetyActs,
                Description = "Unsafe Acts",
                ToolTip = "Unsafe Acts",
                ParametersData = Paramters
            };
            // UnSafetyConditions pairs with NearMiss on IsSecondClassificationTypeOpened.
            UnsafeConditionDetails = new LandingPageDetails()
            {
                ValueData = UnSafeCondtionCount,
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Type = HazoccType.UnSafetyConditions,
                Description = "Unsafe Conditions",
                ToolTip = "Unsafe Conditions",
                ParametersData = Paramters
            };
            OpenItems = new LandingPageDetails()
            {
                ValueData = OpenItemsCount,
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Type = HazoccType.OpenItems,
                Description = "Open Items",
                ToolTip = "Open Items",
                ParametersData = Paramters
            };
            // Reads PendingActionsCount but carries the OpenActions type, which is the type that
            // opens IsPendingActionsOpened.
            OpenActions = new LandingPageDetails()
            {
                ValueData = PendingActionsCount,
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Type = HazoccType.OpenActions,
                Description = "Pending Actions",
                ToolTip = "Pending Actions",
                ParametersData = Paramters
            };
            // Convert.ToInt32 on a null count returns 0, so a missing daughter craft count shows
            // as zero. For example, null gives ValueData 0 and 7 gives 7.
            DaughterCraftOpenReports = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(DaughterVesselOpenReportsCount),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Type = HazoccType.DaughterCraftOpenReports,
                Description = "Reports",
                ToolTip = "Reports",
                ParametersData = Paramters
            };
            DaughterCraftOpenActions = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(DaughterVesselOpenActionsCount),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Type = HazoccType.DaughterCraftOpenActions,
                Description = "Actions",
                ToolTip = "Actions",
                ParametersData = Paramters
            };
            // Office Reviews for daughter craft carries the DaughterCraftOpenOfficeReviews type,
            // which opens the same pointer as the Reports tile.
            DaughterCraftOpenOfficeRev = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(DaughterVesselOfficeRevCount),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Type = HazoccType.DaughterCraftOpenOfficeReviews,
                Description = "Office Reviews",
                ToolTip = "Office Reviews",
                ParametersData = Paramters
            };
            // Description holds the short label and ToolTip the longer text.
            CrewMedicalFatality = new LandingPageDetails()
            {
                ValueData = CrewFatalityMedicalCount,
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = "Crew",
                ToolTip = "Crew Medical Fatality",
                Type = HazoccType.CrewMedicalFatality,
                ParametersData = Paramters
            };
            // This is the only single tile that fills DecimalValue instead of ValueData. The
            // decimal hours are converted to double for display.
            MexpHrsDetails = new LandingPageDetails()
            {
                DecimalValue = Convert.ToDouble(MexpHrs),
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Description = "MExpHs",
                ToolTip = "MExpHs",
                Type = HazoccType.MExpHs,
                ParametersData = Paramters
            };
            // Created before the loop, so bindings receive an empty collection rather than null
            // when the entity has no accident entries.
            OpenAccidentLandingDetails = new SpecialisedObservableCollection<LandingPageDetails>(base.NavigationContext);
            // Accident entries that carry an ImcId become list tiles. Entries without one are
            // matched by short code against the LTI and TRC keys, ignoring case and surrounding
            // spaces. Entries that match neither are not shown.
            if (Entity != null && Entity.OpenAccidentDetails != null && Entity.OpenAccidentDetails.Any())
            {
                // OrderBy is a stable sort, so entries with equal SortOrder keep the order in
                // which the entity lists them.
                foreach (var item in Entity.OpenAccidentDetails.OrderBy(x => x.SortOrder))
                {
                    // The tile is built before its destination is known. Each branch below sets
                    // its Type, and an entry that takes no branch is dropped.
                    var details = new LandingPageDetails()
                    {
                        ValueData = Convert.ToInt32(item.TotalCount),
                        CommandData = new Action<LandingPageDetails>(ActionMethod),
                        ParametersData = Paramters,
                        Description = item.ClassificationShortCode,
                        Id = item.ImcId,
                        ToolTip = item.Classification
                    };
                    // The ImcId test comes first, so an entry that has an ImcId goes to the list
                    // even when its short code matches LTI or TRC.
                    if (!string.IsNullOrWhiteSpace(item.ImcId))
                    {
                        details.Type = HazoccType.OpenAccidents;
                        OpenAccidentLandingDetails.Add(details);
                    }
                    else if (item.ClassificationShortCode.Trim().ToLower() == EnumsHelper.GetKeyValue(HazoccType.LTI).Trim().ToLower())
                    {
                        details.Type = HazoccType.LTI;
                        // LTIDetails and TRCDetails hold a single tile each. If several entries
                        // match, the last one in SortOrder is kept.
                        LTIDetails = details;
                    }
                    else if (item.ClassificationShortCode.Trim().ToLower() == EnumsHelper.GetKeyValue(HazoccType.TRC).Trim().ToLower())
                    {
                        // As with LTI, a later matching entry in SortOrder replaces an earlier TRC
                        // tile.
                        details.Type = HazoccType.TRC;
                        TRCDetails = details;
                    }
                }
            }
            // Built the same way as the accident collection, empty when the entity has no incident
            // entries.
            OpenIncidentLandingDetails = new SpecialisedObservableCollection<LandingPageDetails>(base.NavigationContext);
            if (Entity != null && Entity.OpenIncidentDetails != null && Entity.OpenIncidentDetails.Any())
            {
                foreach (var item in Entity.OpenIncidentDetails.OrderBy(x => x.SortOrder))
                {
                    // Incident tiles use Severity for both text and tooltip, and SeverityId as
                    // their Id, so the handler can tell severities apart.
                    var details = new LandingPageDetails()
                    {
                        ValueData = Convert.ToInt32(item.TotalCount),
                        CommandData = new Action<LandingPageDetails>(ActionMethod),
                        Type = HazoccType.OpenIncidents,
                        ParametersData = Paramters,
                        Description = item.Severity,
                        ToolTip = item.Severity,
                        Id = item.SeverityId
                    };
                    OpenIncidentLandingDetails.Add(details);
                }
            }
            // Builds the environmental tiles. Collision, Equipment and GroundingStrandings each
            // get one tile from their first matching entry. Every other non-blank report type is
            // summed into a single Other tile.
            var otherIncidents = new List<LandingPageDetails>();
            // The three named groups are matched by exact string equality with the enum key, so
            // ids that differ only in case or spacing fall through to the Other group.
            if (Entity != null && Entity.EnvironmentalIncidents != null && Entity.EnvironmentalIncidents.Any())
            {
                // Only the first entry of each named type becomes a tile. A second entry with the
                // same ReportTypeId is not added to any tile.
                if (Entity.EnvironmentalIncidents.Any(e => e.ReportTypeId == EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.Collision)))
                {
                    var item = Entity.EnvironmentalIncidents.FirstOrDefault(e => e.ReportTypeId == EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.Collision));
                    if (item != null)
                    {
                        // Collision entries carry the EnvironmentalIncidents type.
                        otherIncidents.Add(new LandingPageDetails()
                        {
                            ValueData = Convert.ToInt32(item.TotalCount),
                            CommandData = new Action<LandingPageDetails>(ActionMethod),
                            Type = HazoccType.EnvironmentalIncidents,
                            ParametersData = Paramters,
                            Description = item.ReportType,
                            ToolTip = item.ReportType,
                            Id = item.ReportTypeId
                        });
                    }
                }
                if (Entity.EnvironmentalIncidents.Any(e => e.ReportTypeId == EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.Equipment)))
                {
                    var item = Entity.EnvironmentalIncidents.FirstOrDefault(e => e.ReportTypeId == EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.Equipment));
                    if (item != null)
                    {
                        // Equipment entries become tiles of type EquipmentFailure.
                        otherIncidents.Add(new LandingPageDetails()
                        {
                            ValueData = Convert.ToInt32(item.TotalCount),
                            CommandData = new Action<LandingPageDetails>(ActionMethod),
                            Type = HazoccType.EquipmentFailure,
                            ParametersData = Paramters,
                            Description = item.ReportType,
                            ToolTip = item.ReportType,
                            Id = item.ReportTypeId
                        });
                    }
                }
                if (Entity.EnvironmentalIncidents.Any(e => e.ReportTypeId == EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.GroundingStrandings)))
                {
                    var item = Entity.EnvironmentalIncidents.FirstOrDefault(e => e.ReportTypeId == EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.GroundingStrandings));
                    if (item != null)
                    {
                        // GroundingStrandings entries become tiles of type Offhire.
                        otherIncidents.Add(new LandingPageDetails()
                        {
                            ValueData = Convert.ToInt32(item.TotalCount),
                            CommandData = new Action<LandingPageDetails>(ActionMethod),
                            Type = HazoccType.Offhire,
                            ParametersData = Paramters,
                            Description = item.ReportType,
                            ToolTip = item.ReportType,
                            Id = item.ReportTypeId
                        });
                    }
                }
                // IsOtherTypeIncident excludes blank ids as well as the three named types, so
                // entries with a blank ReportTypeId count toward no tile.
                if (Entity.EnvironmentalIncidents.Any(e => IsOtherTypeIncident(e.ReportTypeId)))
                {
                    var items = Entity.EnvironmentalIncidents.Where(e => IsOtherTypeIncident(e.ReportTypeId)).ToList();
                    if (items != null && items.Any())
                    {
                        // The counts of all remaining report types are added together. For
                        // example, two entries with counts 3 and 4 give one Other tile showing 7.
                        int itemsCount = items.Sum(i => i.TotalCount);
                        // The summed tile stands for several entries, so it takes its text and Id
                        // from HazoccType.Other rather than from any one entry.
                        var otherTile = new LandingPageDetails()
                        {
                            ValueData = itemsCount,
                            CommandData = new Action<LandingPageDetails>(ActionMethod),
                            Type = HazoccType.Other,
                            ParametersData = Paramters,
                            Description = EnumsHelper.GetDescription(HazoccType.Other),
                            ToolTip = EnumsHelper.GetDescription(HazoccType.Other),
                            Id = EnumsHelper.GetKeyValue(HazoccType.Other)
                        };
                        otherIncidents.Add(otherTile);
                    }
                }
            }
            // A zero tile is added for each of the four groups the entity did not report. With the
            // tiles above, the card then shows the same four tiles whether or not any such
            // incident happened.
            if (!Entity.EnvironmentalIncidents.Any(e => e.ReportTypeId == EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.Collision)))
            {
                // With no entry to read, a placeholder takes its text and Id from the Collision
                // enum value and shows a count of 0.
                otherIncidents.Add(new LandingPageDetails()
                {
                    ValueData = 0,
                    CommandData = new Action<LandingPageDetails>(ActionMethod),
                    Type = HazoccType.EnvironmentalIncidents,
                    ParametersData = Paramters,
                    Description = EnumsHelper.GetDescription(HazoccIncidentTypeCodes.Collision),
                    ToolTip = EnumsHelper.GetDescription(HazoccIncidentTypeCodes.Collision),
                    Id = EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.Collision)
                });
            }
            if (!Entity.EnvironmentalIncidents.Any(e => e.ReportTypeId == EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.Equipment)))
            {
                otherIncidents.Add(new LandingPageDetails()
                {
                    ValueData = 0,
                    CommandData = new Action<LandingPageDetails>(ActionMethod),
                    Type = HazoccType.EquipmentFailure,
                    ParametersData = Paramters,
                    Description = EnumsHelper.GetDescription(HazoccIncidentTypeCodes.Equipment),
                    ToolTip = EnumsHelper.GetDescription(HazoccIncidentTypeCodes.Equipment),
                    Id = EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.Equipment)
                });
            }
            if (!Entity.EnvironmentalIncidents.Any(e => e.ReportTypeId == EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.GroundingStrandings)))
            {
                otherIncidents.Add(new LandingPageDetails()
                {
                    ValueData = 0,
                    CommandData = new Action<LandingPageDetails>(ActionMethod),
                    Type = HazoccType.Offhire,
                    ParametersData = Paramters,
                    Description = EnumsHelper.GetDescription(HazoccIncidentTypeCodes.GroundingStrandings),
                    ToolTip = EnumsHelper.GetDescription(HazoccIncidentTypeCodes.GroundingStrandings),
                    Id = EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.GroundingStrandings)
                });
            }
            // The Other placeholder takes its text and Id from HazoccIncidentTypeCodes.Other and
            // shows 0.
            if (!Entity.EnvironmentalIncidents.Any(e => IsOtherTypeIncident(e.ReportTypeId)))
            {
                otherIncidents.Add(new LandingPageDetails()
                {
                    ValueData = 0,
                    CommandData = new Action<LandingPageDetails>(ActionMethod),
                    Type = HazoccType.Other,
                    ParametersData = Paramters,
                    Description = EnumsHelper.GetDescription(HazoccIncidentTypeCodes.Other),
                    ToolTip = EnumsHelper.GetDescription(HazoccIncidentTypeCodes.Other),
                    Id = EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.Other)
                });
            }
            // The tiles are sorted by Description, so their on-screen order follows the display
            // text rather than the order they were added.
            if (otherIncidents != null && otherIncidents.Any())
            {
                // Sorting uses the default string comparer. For example, tiles described C, A and
                // B are shown as A, B, C.
                EnvironmentalIncidents = new SpecialisedObservableCollection<LandingPageDetails>(NavigationContext, otherIncidents.OrderBy(i => i.Description).ToList());
            }
            // Third-party tiles are rebuilt into a new collection here, empty when the entity list
            // is null or has no entries.
            ThirdPartyAccidentLandingDetails = new SpecialisedObservableCollection<LandingPageDetails>(NavigationContext);
            if (Entity != null && Entity.ThirdPartyAccidentList != null && Entity.ThirdPartyAccidentList.Any())
            {
                foreach (var item in Entity.ThirdPartyAccidentList.OrderBy(x => x.SortOrder))
                {
                    // Third-party tiles use ClassificationIds as their Id, the same field the
                    // passenger tiles use below.
                    var details = new LandingPageDetails()
                    {
                        ValueData = Convert.ToInt32(item.TotalCount),
                        CommandData = new Action<LandingPageDetails>(ActionMethod),
                        Type = HazoccType.ThirdPartyAccidents,
                        ParametersData = Paramters,
                        Description = item.ClassificationShortCode,
                        ToolTip = item.Classification,
                        Id = item.ClassificationIds
                    };
                    ThirdPartyAccidentLandingDetails.Add(details);
                }
            }
            // Passenger tiles follow the same SortOrder ordering as the other breakdown lists.
            PassengerAccidentLandingDetails = new SpecialisedObservableCollection<LandingPageDetails>(base.NavigationContext);
            if (Entity != null && Entity.PassengerAccidentList != null && Entity.PassengerAccidentList.Any())
            {
                foreach (var item in Entity.PassengerAccidentList.OrderBy(x => x.SortOrder))
                {
                    var details = new LandingPageDetails()
                    {
                        ValueData = Convert.ToInt32(item.TotalCount),
                        CommandData = new Action<LandingPageDetails>(ActionMethod),
                        Type = HazoccType.PassengerAccidents,
                        ParametersData = Paramters,
                        Description = item.ClassificationShortCode,
                        ToolTip = item.Classification,
                        Id = item.ClassificationIds
                    };
                    PassengerAccidentLandingDetails.Add(details);
                }
            }
            // Illness tiles are collected separately, and IsIllnessOpened is their pointer.
            IllnessClassifications = new SpecialisedObservableCollection<LandingPageDetails>(base.NavigationContext);
            if (Entity != null && Entity.IllnessClassificationDetail != null && Entity.IllnessClassificationDetail.Any())
            {
                foreach (var item in Entity.IllnessClassificationDetail.OrderBy(x => x.SortOrder))
                {
                    // Illness tiles trim both the short code and the classification text before
                    // showing them.
                    var illnessTile = new LandingPageDetails()
                    {
                        Type = HazoccType.Illness,
                        ValueData = Convert.ToInt32(item.TotalCount),
                        CommandData = new Action<LandingPageDetails>(ActionMethod),
                        Description = item.ClassificationShortCode.Trim(),
                        Id = item.ImcId,
                        ToolTip = item.Classification.Trim()
                    };
                    // Illness tiles get their own dictionary instead of the shared Paramters. This
                    // is because ReportId is added per item and must not leak into every other
                    // tile that shares Paramters.
                    illnessTile.ParametersData = new Dictionary<string, object>()
                    {
                        {"VesselId",this.VesselId},
                        {"VesselName",this.VesselName},
                        {"IsVesselClickedKey",true}
                    };
                    // ReportId is added only for an entry with a non-blank ReportTypeId, so other
                    // illness tiles carry just the three shared keys.
                    if (!string.IsNullOrWhiteSpace(item.ReportTypeId) && illnessTile.ParametersData != null)
                    {
                        illnessTile.ParametersData.Add("ReportId", item.ReportTypeId);
                    }
                    IllnessClassifications.Add(illnessTile);
                }
            }

            // MyReviewsObj has Type OfficeReviews and takes MyReviewsCount, so its pointer is
            // IsOpenItemsOpened, shared with the OpenItems tile.
            MyReviewsObj = new LandingPageDetails()
            {
                Description = "Office Reviews",
                ToolTip = "Office Reviews",
                ValueData = MyReviewsCount,
                CommandData = new Action<LandingPageDetails>(ActionMethod),
                Type = HazoccType.OfficeReviews,
                ParametersData = Paramters
            };

            // Craft links are only built when the base reports daughter craft as applicable. A
            // mother vessel loads its links from the service. A daughter vessel builds a link to
            // its mother from the AssignedTo fields without a service call.
            if (base.IsDaughterCraftApplicable && (IsMother
                || IsDaugher))
            {
                // When both IsMother and IsDaugher are true, only this branch runs, and the
                // daughter link below is not built.
                if (IsMother)
                {
                    // The task is not awaited. Initialisation finishes first, and CraftDetails is
                    // filled in later when the call completes.
                    Task t = GetVesselHeaderCraftDetails();
                }
                else if (IsDaugher)
                {
                    // The mother link is built from the daughter's own AssignedToId and
                    // AssignedToName, so no service call is needed.
                    var vesselCraftResponse = new VesselHeaderCraftDetailsResponse()
                    {
                        MotherVessel = new CraftHeaderDetailsResponse()
                        {
                            VesselId = this.AssignedToId,
                            VesselName = this.AssignedToName
                        }
                    };
                    // Selecting the mother link calls NavigateSelectedCraft with that craft.
                    CraftDetails = new VesselHeaderCraftDetailsResponseViewModel(vesselCraftResponse, NavigationContext, (selectedCraft) => NavigateSelectedCraft(selectedCraft), true);
                }
            }
        }

        /// <summary>
        /// Check whether incident type is other type
        /// </summary>
        /// <param name="reportTypeId"></param>
        /// <returns></returns>
        private bool IsOtherTypeIncident(string reportTypeId)
        {
            // Returns true only for a non-blank id that is none of the three named keys. For
            // example, null, "" or "  " give false, while any other id gives true.
            return !string.IsNullOrWhiteSpace(reportTypeId)
                && reportTypeId != EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.Equipment)
                && reportTypeId != EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.GroundingStrandings)
                && reportTypeId != EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.Collision);
        }
        /// <summary>
        /// For Showing Onboard Senior Officer Detail Flyout
        /// </summary>
        private async void ShowSeniorOfficerDetail()
        {
            // Runs only while no list is stored. A failed or cancelled call leaves the field null,
            // so the next command tries again, while an empty list is kept and stops further
            // calls.
            if (_onBoardSeniorOfficer == null)
            {
                // Every exception is caught below, so the matching RemoveIsBusy is reached after
                // success, cancellation and failure alike.
                AddIsBusy();
                // Any earlier request that used the current token is released before a new token
                // is created, so only the latest request stays live.
                ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken token = CreateCurrentCancelationToken();

                try
                {
                     // The list is stored before the names are worked out, so a list with no
                     // master or chief engineer still stops later calls.
                     _onBoardSeniorOfficer = await base.VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(this.VesselId, token);

                    // Names are set only for a non-empty list. A null or empty result leaves both
                    // names as they were.
                    if (_onBoardSeniorOfficer != null && _onBoardSeniorOfficer.Any())
                    {
                        // The name is built as surname, a space, then forename. If no officer of
                        // that rank is listed, the parts are null and the result is just the
                        // space.
                        VesselMasterName = _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.VesselMaster)).Select(x => x.SurName).FirstOrDefault()
                            + " " + _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.VesselMaster)).Select(x => x.ForeName).FirstOrDefault();
                        // Each name part runs its own filter, and both take the first officer with
                        // the chief engineer rank, so surname and forename come from the same
                        // person.
                        ChiefEnggName = _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer)).Select(x => x.SurName).FirstOrDefault()
                            + " " + _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer)).Select(x => x.ForeName).FirstOrDefault();
                    }
                }
                catch (OperationCanceledException)
                {

                }
                catch (Exception)
                {
                    // The flyout names stay unset when the officers cannot be loaded.
                }
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// For Setting Pointer Arrow
        /// </summary>
        public void SetArrowsPointers(LandingPageDetails details)
        {
            // Every flag is reassigned on each call, so pointing at one tile closes any pointer
            // another tile left open, and passing null closes all of them. For example, an
            // OpenIncidents tile with ArrowFlag false sets every flag to false.
            IsIncidentTypeOpened = details != null && details.Type != null && details.Type.Equals(HazoccType.OpenIncidents) && details.ArrowFlag;
            IsAccidentTypeOpened = details != null && details.Type != null && details.Type.Equals(HazoccType.OpenAccidents) && details.ArrowFlag;
            // MExpHs and LTI share the first statistics arrow, and TRC uses the second.
            IsStatisticsArrowOpened = details != null && details.ArrowFlag && details.Type != null && (details.Type.Equals(HazoccType.MExpHs) || details.Type.Equals(HazoccType.LTI));
            IsStatisticsSecondArrowOpened = details != null && details.ArrowFlag && details.Type != null && details.Type.Equals(HazoccType.TRC);
            // SafetyActs and UnSafetyActs share the first classifications pointer. NearMiss and
            // UnSafetyConditions share the second on the next line.
            IsClassificationsTypeOpened = details != null && details.ArrowFlag && details.Type != null && (details.Type.Equals(HazoccType.UnSafetyActs) || details.Type.Equals(HazoccType.SafetyActs));
            IsSecondClassificationTypeOpened = details != null && details.ArrowFlag && details.Type != null && (details.Type.Equals(HazoccType.NearMiss) || details.Type.Equals(HazoccType.UnSafetyConditions));
            // OfficeReviews is the type of MyReviewsObj, so that tile and OpenItems open the same
            // pointer.
            IsOpenItemsOpened = details != null && details.ArrowFlag && (details.Type.Equals(HazoccType.OpenItems) || details.Type.Equals(HazoccType.OfficeReviews));
            // This flag, and the third-party, passenger and daughter craft actions flags, are also
            // set for a tile with ArrowFlag true and no Type.
            IsPendingActionsOpened = details != null && details.ArrowFlag && (details.Type == null || details.Type.Equals(HazoccType.OpenActions));
            IsMedicalFatalityOpened = details != null && details.ArrowFlag && details.Type != null && details.Type.Equals(HazoccType.CrewMedicalFatality);
            IsThirdPartyTypeOpened = details != null && details.ArrowFlag && (details.Type == null || details.Type.Equals(HazoccType.ThirdPartyAccidents));
            IsPassengerTypeOpened = details != null && details.ArrowFlag && (details.Type == null || details.Type.Equals(HazoccType.PassengerAccidents));
            IsIllnessOpened = details != null && details.ArrowFlag && details.Type != null && details.Type.Equals(HazoccType.Illness);
            // Daughter craft reports and office reviews share one pointer.
            IsDaughterCraftReportsOpened = details != null && details.ArrowFlag && details.Type != null && (details.Type.Equals(HazoccType.DaughterCraftOpenReports) || details.Type.Equals(HazoccType.DaughterCraftOpenOfficeReviews));
            IsDaughterCraftActionsOpened = details != null && details.ArrowFlag && (details.Type == null || details.Type.Equals(HazoccType.DaughterCraftOpenActions));
        }


        /// <summary>
        /// For Collapsing All Arrow Pointers
        /// </summary>
        private void CollapseAllArrowPointers()
        {
            // Clears the same fourteen flags that SetArrowsPointers assigns, without touching any
            // tile's ArrowFlag.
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
            IsDaughterCraftActionsOpened = false;
            IsDaughterCraftReportsOpened = false;
        }

        /// <summary>
        /// For Hiding all Arrow Pointers
        /// </summary>
        public void HideAllArrows()
        {
            // The shared pointer flags are cleared first, then every tile's ArrowFlag. A later
            // toggle therefore starts from closed.
            CollapseAllArrowPointers();
            // The single tiles are used without null checks, so this must run after OnInitialised
            // and before Cleanup, which nulls them.
            NearMissDetails.ArrowFlag = false;
            SafeConditionDetails.ArrowFlag = false;
            UnsafeConditionDetails.ArrowFlag = false;
            UnsafeActDetails.ArrowFlag = false;
            MexpHrsDetails.ArrowFlag = false;
            // LTIDetails and TRCDetails are set only when a matching accident entry exists, so
            // they can be null here.
            if (LTIDetails != null)
            {
                LTIDetails.ArrowFlag = false;
            }
            if (TRCDetails != null)
            {
                TRCDetails.ArrowFlag = false;
            }
            OpenItems.ArrowFlag = false;
            OpenActions.ArrowFlag = false;
            MyReviewsObj.ArrowFlag = false;
            CrewMedicalFatality.ArrowFlag = false;
            DaughterCraftOpenActions.ArrowFlag = false;
            DaughterCraftOpenReports.ArrowFlag = false;
            DaughterCraftOpenOfficeRev.ArrowFlag = false;
            if (OpenAccidentLandingDetails != null && OpenAccidentLandingDetails.Any())
            {
                // ToList takes a snapshot of the collection before ForEach runs.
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
        /// For Changing Arrow Flag
        /// </summary>
        private void ChangeArrowFlag(LandingPageDetails details)
        {
            // Toggles the arrow, so clicking the same tile twice opens and then closes its
            // pointer.
            if (details != null)
            {
                details.ArrowFlag = !details.ArrowFlag;
            }
        }
        /// <summary>
        /// For Raising Action Command Method
        /// </summary>
        private void ActionMethod(LandingPageDetails details)
        {
            // Forwards the tile to whatever handler the owning view model attached. Nothing
            // happens when no handler is set.
            if (ActionCommandMethod != null)
            {
                // The clicked tile itself is passed on, so the handler can read its Type, Id and
                // ParametersData to decide where to go.
                ActionCommandMethod(details);
            }
        }

        /// <summary>
        /// Gets Vessel Header Craft Details
        /// </summary>
        /// <returns></returns>
        private async Task GetVesselHeaderCraftDetails()
        {
            // Replaces the shared current token. This also releases any pending senior-officer
            // request that was using it.
            base.ReleaseCurrentCancelationToken();
            // The base keeps this token as current, so the next call to this method or to
            // ShowSeniorOfficerDetail releases it in turn.
            var cancellationToken = base.CreateCurrentCancelationToken();

            VesselHeaderCraftDetailsResponse vesselCraftResponse = null;

            try
            {
                // With a blank VesselId no call is made, the response stays null, and CraftDetails
                // is cleared below.
                if (!string.IsNullOrWhiteSpace(this.VesselId))
                {
                    // Only cancellation is handled here. Any other exception leaves the method
                    // before CraftDetails is assigned.
                    vesselCraftResponse = await base.VMService.DataService.SSMarineDaughterCraftAPI.GetVesselHeaderCraftDetails(this.VesselId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Local cancellation request
                // No acion needed
            }
            // Links are shown only when the response names a mother vessel or at least one
            // daughter vessel. An empty, failed or cancelled response clears CraftDetails.
            if (vesselCraftResponse != null
                && (vesselCraftResponse.MotherVessel != null
                    || (vesselCraftResponse.DaughterVessels != null && vesselCraftResponse.DaughterVessels.Any())))
            {
                // Selecting any mother or daughter link in the new view model calls
                // NavigateSelectedCraft with that craft.
                CraftDetails = new VesselHeaderCraftDetailsResponseViewModel(vesselCraftResponse,
                    base.NavigationContext, (selectedCraft) => NavigateSelectedCraft(selectedCraft), true);
            }
            else
            {
                CraftDetails = null;
            }
        }
        /// <summary>
        /// Navigate Selected Craft
        /// </summary>
        /// <param name="selectedCraft"></param>
        private void NavigateSelectedCraft(CraftHeaderDetailsResponseViewModel selectedCraft)
        {
            // A null selection does nothing.
            if (selectedCraft != null)
            {
                // The filter covers the whole current calendar month by local time. For example,
                // in a 30-day month it runs from the 1st to the 30th, from the first day plus one
                // month minus one day.
                DateTime now = DateTime.Now;
                // Both bounds fall at midnight, so EndDateTime is the start of the month's last
                // day.
                DateTime firstDayOfMonth = new DateTime(now.Year, now.Month, 1);
                DateTime lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddDays(-1);
                // The menu item marks the target as a daughter craft, using the selected craft's
                // id and name.
                var vesselMenuItemDetail = new UserMenuItem { Identifier = selectedCraft.VesselId, DisplayText = selectedCraft.VesselName, UserMenuItemType = UserMenuItemType.DaughterCraft };

                EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazocsParameter = new EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter();
                hazocsParameter.IncidentFilter.UserMenuItem = vesselMenuItemDetail;
                // The filter holds only the selected vessel.
                hazocsParameter.IncidentFilter.VesselIds = new List<string> { selectedCraft.VesselId };
                hazocsParameter.IncidentFilter.StartDateTime = firstDayOfMonth;
                hazocsParameter.IncidentFilter.EndDateTime = lastDayOfMonth;

                // The month window is worked out at the moment of selection, from the local clock.
                base.VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(hazocsParameter);
            }
        }

        /// <summary>
        /// Sets graph plotting maximum and lowest values
        /// </summary>
        public void SetGraphPlotting()
        {
            // The chart always starts from a scale of 0 to 20 in steps of 5, and only grows when a
            // monthly count goes above that.
            MajorStep = 5;
            // Resetting first means a call made after the counts drop shrinks the axis back to 20.
            MaxValue = 20;
            int maxValue = MaxValue;

            // Each series is checked against the running value left by the series before it. The
            // count taken is the largest month in that series, so the highest month across all
            // three series sets the scale.
            if (SafeSummary != null && SafeSummary.MonthTotal != null && SafeSummary.MonthTotal.Any(x => x.Count > maxValue))
            {
                // Worked example: safe months peaking at 25 raise maxValue to 25, unsafe months
                // peaking at 30 then raise it to 30, and near miss months peaking at 18 leave it
                // at 30.
                maxValue = SafeSummary.MonthTotal.Max(x => x.Count);
            }

            if (UnSafeSummary != null && UnSafeSummary.MonthTotal != null && UnSafeSummary.MonthTotal.Any(x => x.Count > maxValue))
            {
                // Any checks against the running value, so this series only replaces it with its
                // own peak when that peak is higher.
                maxValue = UnSafeSummary.MonthTotal.Max(x => x.Count);
            }

            if (NearMissSummary != null && NearMissSummary.MonthTotal != null && NearMissSummary.MonthTotal.Any(x => x.Count > maxValue))
            {
                maxValue = NearMissSummary.MonthTotal.Max(x => x.Count);
            }
            // The new maximum is rounded up to a multiple of 4, so the axis always has exactly
            // four major steps. For example, 37 gives 37 / 4 = 9 remainder 1, so the step is 10
            // and the maximum is 40. A value of 36 divides evenly and keeps a step of 9 and a
            // maximum of 36.
            if (maxValue > MaxValue)
            {
                // MaxValue holds the raw maximum only until the rounding below replaces it.
                MaxValue = maxValue;

                int remainder = 0;
                // Continuing the example, 30 divided by 4 leaves a remainder of 2, so MajorStep
                // becomes 7 + 1 = 8 and MaxValue becomes 32.
                Math.DivRem(maxValue, 4, out remainder);

                // The integer division drops the fraction, so one is added whenever there is a
                // remainder. This keeps MajorStep * 4 at or above the largest count.
                MajorStep = remainder > 0 ? (maxValue / 4) + 1 : (maxValue / 4);
                MaxValue = MajorStep * 4;
            }
        }

        /// <summary>
        /// View VOI Details
        /// </summary>
        private void ViewVOIDetails()
        {
            // Only the vessel id is passed, and the dialog opens in this view model's
            // NavigationContext.
            EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter voiOperationalIndexParam = new EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter();
            voiOperationalIndexParam.VesselId = this.VesselId;
            base.VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(base.NavigationContext, voiOperationalIndexParam);
        }

        /// <summary>
        /// Navigate Voyage Report
        /// </summary>
        private void NavigateVoyageReport()
        {
            // The filter runs from one month before now to one month after, by local time.
            // AddMonths clamps the day, so on the 31st one month back lands on the 30th when the
            // previous month has 30 days.
            EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter param = new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter
            {
                VesselId = this.VesselId,
                FilterStartDate = DateTime.Now.AddMonths(-1),
                FilterEndDate = DateTime.Now.AddMonths(1),
                VesselDetail = new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview() { Id = this.VesselId, Name = this.VesselName, VesselBuiltDate = this.VesselBuiltDate }
            };

            // The VesselPreview is built from the current property values, including
            // VesselBuiltDate.
            base.VMService.ModuleNavigationService.VoyageReporting.NavigateStart(param);
        }

        /// <summary>
        /// For Cleaning up
        /// </summary>
        public override void Cleanup()
        {
            // With ActionCommandMethod cleared, a tile action that arrives after this point does
            // nothing in ActionMethod.
            _showSeniorOfficerDetailCommand = null;
            ActionCommandMethod = null;

            // Backing fields are cleared directly rather than through the properties, so no change
            // notification is raised during teardown.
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
            if (_onBoardSeniorOfficer != null)
            {
                // With the cache gone, a later ShowSeniorOfficerDetail call would load the
                // officers again.
                _onBoardSeniorOfficer.Clear();
                _onBoardSeniorOfficer = null;
            }
            if (_openIncidentLandingDetails != null)
            {
                if (_openIncidentLandingDetails.Any())
                {
                    // The collection is copied before each item is cleaned, so the loop does not
                    // enumerate the live collection.
                    _openIncidentLandingDetails.ToList().ForEach(item => item.Cleanup());
                }
                // Each tile is cleaned before the collection is emptied, and then the field is
                // dropped.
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
            if (_environmentalIncidents != null)
            {
                // The environmental collection is released through its own Cleanup rather than
                // tile by tile.
                _environmentalIncidents.Cleanup();
                _environmentalIncidents = null;
            }

            // base.Cleanup runs last, after this class has released its own tiles and lists.
            base.Cleanup();
        }
        /// <summary>
        /// These hooks have no body here. In C#, a partial method with no implementation is removed
        /// together with its calls, so an unused Changing hook leaves the value unchanged.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnVesselDescriptionChanging(ref string value);
        partial void OnVesselDescriptionChanged();
        partial void OnVesselBuiltDateChanging(ref DateTime? value);
        partial void OnVesselBuiltDateChanged();
        partial void OnIsNextPositionAvailableChanging(ref bool value);
        partial void OnIsNextPositionAvailableChanged();
        partial void OnVoiRatingValueChanging(ref int? value);
        partial void OnVoiRatingValueChanged();
        partial void OnVoiRatingColorChanging(ref string value);
        partial void OnVoiRatingColorChanged();
        partial void OnVoiRatingIdChanging(ref string value);
        partial void OnVoiRatingIdChanged();
        partial void OnVoiRatingImpactChanging(ref string value);
        partial void OnVoiRatingImpactChanged();
        partial void OnRightShipValueChanging(ref decimal? value);
        partial void OnRightShipValueChanged();
        partial void OnGHGRatingChanging(ref string value);
        partial void OnGHGRatingChanged();
        partial void OnGHGRatingBackgroundColorChanging(ref string value);
        partial void OnGHGRatingBackgroundColorChanged();
        partial void OnGHGRatingFontColorChanging(ref string value);
        partial void OnGHGRatingFontColorChanged();
        partial void OnCIIRatingValueChanging(ref decimal? value);
        partial void OnCIIRatingValueChanged();
        partial void OnCIIRatingGradeChanging(ref string value);
        partial void OnCIIRatingGradeChanged();
        partial void OnCIIRatingColorChanging(ref string value);
        partial void OnCIIRatingColorChanged();
        partial void OnCIIAttainedValueChanging(ref decimal? value);
        partial void OnCIIAttainedValueChanged();
        partial void OnPLKIDRecordTypeChanging(ref string value);
        partial void OnPLKIDRecordTypeChanged();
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
        /// <summary>
        /// The summary hooks receive the whole IncidentMonthSummary reference, and the setter's
        /// equality test uses that type's own Equals.
        /// </summary>
        partial void OnNearMissSummaryChanging(ref IncidentMonthSummary value);
        partial void OnNearMissSummaryChanged();
        partial void OnUnSafeSummaryChanging(ref IncidentMonthSummary value);
        partial void OnUnSafeSummaryChanged();
        partial void OnSafeSummaryChanging(ref IncidentMonthSummary value);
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
        partial void OnPassengerMexpHrsChanging(ref decimal value);
        partial void OnPassengerMexpHrsChanged();
        partial void OnWelnerenIdChanging(ref string value);
        partial void OnWelnerenIdChanged();
        partial void OnManagementStartDateChanging(ref DateTime? value);
        partial void OnManagementStartDateChanged();
        partial void OnManagementEndDateChanging(ref DateTime? value);
        partial void OnManagementEndDateChanged();
        partial void OnHasVesselLeftManagementChanging(ref bool value);
        partial void OnHasVesselLeftManagementChanged();
        partial void OnPendingActionsCountChanging(ref int value);
        partial void OnPendingActionsCountChanged();
        partial void OnAssignedToNameChanging(ref string value);
        partial void OnAssignedToNameChanged();
        partial void OnAssignedToIdChanging(ref string value);
        partial void OnAssignedToIdChanged();
        partial void OnDaughterCountChanging(ref int? value);
        partial void OnDaughterCountChanged();
        partial void OnIsDaugherChanging(ref bool value);
        partial void OnIsDaugherChanged();
        partial void OnIsMotherChanging(ref bool value);
        partial void OnIsMotherChanged();
        partial void OnDaughterVesselOpenReportsCountChanging(ref int? value);
        partial void OnDaughterVesselOpenReportsCountChanged();
        partial void OnDaughterVesselOfficeRevCountChanging(ref int? value);
        partial void OnDaughterVesselOfficeRevCountChanged();
        partial void OnDaughterVesselOpenActionsCountChanging(ref int? value);
        partial void OnDaughterVesselOpenActionsCountChanged();
    }
}
