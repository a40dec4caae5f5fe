/*
 * Exposes each column of a vessel performance trial entity as a bindable view-model property, and
 * adds view state for the trial screen. The getters read straight from the wrapped Entity and the
 * setters write back to it. Each setter runs its field's Changing hook, then stores the value,
 * marks dirty and runs the Changed hook only on a real change, and raises PropertyChanged in all
 * cases. SelectedTrialType drives IsSeaTrial. Turning IsSeaTrial off calls
 * ResetSeaTrialProperties, which blanks the sea-trial fields through those same setters and then
 * invokes the optional runs callback.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Helpers;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.DataServices.Shared.Contracts.Marine;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance
{
    public partial class VesselPerformanceTrialViewModel : BaseEntityWrapper<VesselPerformanceTrial>
    {
        /// <summary>
        /// Used only through IsViewMode, which raises a change notification when it changes.
        /// </summary>
        private bool _isViewMode = false;

        /// <summary>
        /// Model based ViewModel
        /// </summary>
        public VesselPerformanceTrialViewModel(VesselPerformanceTrial entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

            // OnInitialised runs only after the base constructor has returned. This constructor
            // does not call OnCreated, so the creation hook is left to the constructor that builds
            // a new trial from scratch.
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing trial and starts with isStartMarkingDirty set to true. The chain ends
        /// in the constructor above, which passes false as the third base argument where the
        /// new-trial constructor passes true.
        /// </summary>
        public VesselPerformanceTrialViewModel(VesselPerformanceTrial entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Builds a new, empty trial with isStartMarkingDirty set to true by chaining to the
        /// two-argument constructor below, so OnCreated and OnInitialised both run.
        /// </summary>
        public VesselPerformanceTrialViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// This constructor starts from a new, empty trial. It calls OnCreated and then
        /// OnInitialised, so creation hooks run before the initialisation shared with the other
        /// constructor.
        /// </summary>
        public VesselPerformanceTrialViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselPerformanceTrial(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Every entity-backed property below follows this pattern. While Entity is null, the
        /// getter returns null and the setter does nothing. The Changing hook may rewrite the value
        /// before the comparison. The entity, dirty state and Changed hook are touched only when
        /// the value really differs. PropertyChanged is raised even when nothing changed, so a
        /// coerced value is read back by the binding.
        /// </summary>
        public decimal? AfterShiftDraft
        {
            // The null check makes the getter return null instead of throwing a
            // NullReferenceException when no entity is wrapped. A binding then sees an empty
            // value.
            get { return Entity != null ? Entity.AfterShiftDraft : null; }
            set
            {
                if (Entity != null)
                {
                    // The value is passed by ref, so the hook can replace it before anything else
                    // sees it. If no part of the class implements the hook, the call does nothing
                    // and the value passes through unchanged.
                    OnAfterShiftDraftChanging(ref value);

                    // Equals compares the boxed values, so null against null, or 1.5 against 1.5,
                    // counts as unchanged and does not mark the record dirty.
                    if (!Equals(Entity.AfterShiftDraft, value))
                    {
                        // Decimal equality ignores trailing zeros. Typing 1.50 over a stored 1.5
                        // therefore skips this block, the entity keeps 1.5 and the record stays
                        // clean.
                        Entity.AfterShiftDraft = value;
                        this.AddConditionalIsDirty();
                        // The Changed hook runs after the entity already holds the new value and
                        // before PropertyChanged is raised. Code in the hook can read the updated
                        // property, and the view is notified only after the hook finishes.
                        this.OnAfterShiftDraftChanged();
                    }

                    // This is raised outside the change check so the control shows the value
                    // actually kept, even when the hook altered or rejected the input.
                    RaisePropertyChanged(() => this.AfterShiftDraft);
                }
            }
        }

        /// <summary>
        /// Same pattern as AfterShiftDraft. ResetSeaTrialProperties sets this to null when the
        /// trial stops being a sea trial, and that marks the record dirty only if a temperature was
        /// stored.
        /// </summary>
        public decimal? AirTemperature
        {
            get { return Entity != null ? Entity.AirTemperature : null; }
            set
            {
                if (Entity != null)
                {
                    OnAirTemperatureChanging(ref value);

                    if (!Equals(Entity.AirTemperature, value))
                    {
                        Entity.AirTemperature = value;
                        this.AddConditionalIsDirty();
                        this.OnAirTemperatureChanged();
                    }

                    RaisePropertyChanged(() => this.AirTemperature);
                }
            }
        }

        /// <summary>
        /// ResetSeaTrialProperties does not clear this field, so it keeps its value when IsSeaTrial
        /// turns false.
        /// </summary>
        public decimal? CoTemperature
        {
            get { return Entity != null ? Entity.CoTemperature : null; }
            set
            {
                if (Entity != null)
                {
                    OnCoTemperatureChanging(ref value);

                    if (!Equals(Entity.CoTemperature, value))
                    {
                        Entity.CoTemperature = value;
                        this.AddConditionalIsDirty();
                        this.OnCoTemperatureChanged();
                    }

                    RaisePropertyChanged(() => this.CoTemperature);
                }
            }
        }

        /// <summary>
        /// Like CoTemperature, this is left alone by ResetSeaTrialProperties. It survives a switch
        /// away from a sea trial.
        /// </summary>
        public decimal? CoViscosity
        {
            get { return Entity != null ? Entity.CoViscosity : null; }
            set
            {
                if (Entity != null)
                {
                    OnCoViscosityChanging(ref value);

                    if (!Equals(Entity.CoViscosity, value))
                    {
                        Entity.CoViscosity = value;
                        this.AddConditionalIsDirty();
                        this.OnCoViscosityChanged();
                    }

                    RaisePropertyChanged(() => this.CoViscosity);
                }
            }
        }

        /// <summary>
        /// With three states, setting false over a stored null counts as a change and marks the
        /// record dirty, because Equals(null, false) is false. Setting null over null does not.
        /// </summary>
        public bool? Deleted
        {
            get { return Entity != null ? Entity.Deleted : null; }
            set
            {
                if (Entity != null)
                {
                    OnDeletedChanging(ref value);

                    if (!Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        this.AddConditionalIsDirty();
                        this.OnDeletedChanged();
                    }

                    RaisePropertyChanged(() => this.Deleted);
                }
            }
        }

        /// <summary>
        /// Cleared by ResetSeaTrialProperties. A stored 0 is a real value, so it becomes null and
        /// marks the record dirty. A stored null stays clean.
        /// </summary>
        public decimal? Displacement
        {
            get { return Entity != null ? Entity.Displacement : null; }
            set
            {
                if (Entity != null)
                {
                    OnDisplacementChanging(ref value);

                    if (!Equals(Entity.Displacement, value))
                    {
                        Entity.Displacement = value;
                        this.AddConditionalIsDirty();
                        this.OnDisplacementChanged();
                    }

                    RaisePropertyChanged(() => this.Displacement);
                }
            }
        }

        /// <summary>
        /// Cleared by ResetSeaTrialProperties as the last of the temperature readings, just before
        /// TalIdCargoDetail.
        /// </summary>
        public decimal? EngineRoomTemperature
        {
            get { return Entity != null ? Entity.EngineRoomTemperature : null; }
            set
            {
                if (Entity != null)
                {
                    OnEngineRoomTemperatureChanging(ref value);

                    if (!Equals(Entity.EngineRoomTemperature, value))
                    {
                        Entity.EngineRoomTemperature = value;
                        this.AddConditionalIsDirty();
                        this.OnEngineRoomTemperatureChanged();
                    }

                    RaisePropertyChanged(() => this.EngineRoomTemperature);
                }
            }
        }

        /// <summary>
        /// ResetSeaTrialProperties clears this before AfterShiftDraft. When OnForwardDraftChanged
        /// runs during a reset, the after draft still holds its old value. When
        /// OnAfterShiftDraftChanged runs next, the forward draft is already null.
        /// </summary>
        public decimal? ForwardDraft
        {
            get { return Entity != null ? Entity.ForwardDraft : null; }
            set
            {
                if (Entity != null)
                {
                    OnForwardDraftChanging(ref value);

                    if (!Equals(Entity.ForwardDraft, value))
                    {
                        Entity.ForwardDraft = value;
                        this.AddConditionalIsDirty();
                        this.OnForwardDraftChanged();
                    }

                    RaisePropertyChanged(() => this.ForwardDraft);
                }
            }
        }

        /// <summary>
        /// Fuel temperature is not part of the sea-trial reset, so it is kept whatever IsSeaTrial
        /// becomes.
        /// </summary>
        public decimal? FoTemperature
        {
            get { return Entity != null ? Entity.FoTemperature : null; }
            set
            {
                if (Entity != null)
                {
                    OnFoTemperatureChanging(ref value);

                    if (!Equals(Entity.FoTemperature, value))
                    {
                        Entity.FoTemperature = value;
                        this.AddConditionalIsDirty();
                        this.OnFoTemperatureChanged();
                    }

                    RaisePropertyChanged(() => this.FoTemperature);
                }
            }
        }

        /// <summary>
        /// Kept through the sea-trial reset, like the other fuel and oil fields.
        /// </summary>
        public decimal? FoViscosity
        {
            get { return Entity != null ? Entity.FoViscosity : null; }
            set
            {
                if (Entity != null)
                {
                    OnFoViscosityChanging(ref value);

                    if (!Equals(Entity.FoViscosity, value))
                    {
                        Entity.FoViscosity = value;
                        this.AddConditionalIsDirty();
                        this.OnFoViscosityChanged();
                    }

                    RaisePropertyChanged(() => this.FoViscosity);
                }
            }
        }

        /// <summary>
        /// Strings compare ordinally and case-sensitively here. Replacing a stored "a" with "A"
        /// therefore counts as a change and marks the record dirty unless the Changing hook
        /// normalises the case first.
        /// </summary>
        public string GrdIdCoGrade
        {
            get { return Entity != null ? Entity.GrdIdCoGrade : null; }
            set
            {
                if (Entity != null)
                {
                    OnGrdIdCoGradeChanging(ref value);

                    if (!Equals(Entity.GrdIdCoGrade, value))
                    {
                        Entity.GrdIdCoGrade = value;
                        this.AddConditionalIsDirty();
                        this.OnGrdIdCoGradeChanged();
                    }

                    RaisePropertyChanged(() => this.GrdIdCoGrade);
                }
            }
        }

        /// <summary>
        /// Same ordinal string comparison as GrdIdCoGrade, and also untouched by
        /// ResetSeaTrialProperties.
        /// </summary>
        public string GrdIdFoGrade
        {
            get { return Entity != null ? Entity.GrdIdFoGrade : null; }
            set
            {
                if (Entity != null)
                {
                    OnGrdIdFoGradeChanging(ref value);

                    if (!Equals(Entity.GrdIdFoGrade, value))
                    {
                        Entity.GrdIdFoGrade = value;
                        this.AddConditionalIsDirty();
                        this.OnGrdIdFoGradeChanged();
                    }

                    RaisePropertyChanged(() => this.GrdIdFoGrade);
                }
            }
        }

        /// <summary>
        /// This setter raises PropertyChanged only for LatitudeDegrees. LatLong rebuilds its text
        /// on the next read, but nothing in this setter notifies a binding on LatLong.
        /// </summary>
        public int? LatitudeDegrees
        {
            get { return Entity != null ? Entity.LatitudeDegrees : null; }
            set
            {
                if (Entity != null)
                {
                    OnLatitudeDegreesChanging(ref value);

                    if (!Equals(Entity.LatitudeDegrees, value))
                    {
                        Entity.LatitudeDegrees = value;
                        this.AddConditionalIsDirty();
                        this.OnLatitudeDegreesChanged();
                    }

                    RaisePropertyChanged(() => this.LatitudeDegrees);
                }
            }
        }

        /// <summary>
        /// Direction text is compared exactly, so changing only its letter case still marks the
        /// record dirty unless OnLatitudeDirectionChanging alters it.
        /// </summary>
        public string LatitudeDirection
        {
            get { return Entity != null ? Entity.LatitudeDirection : null; }
            set
            {
                if (Entity != null)
                {
                    OnLatitudeDirectionChanging(ref value);

                    if (!Equals(Entity.LatitudeDirection, value))
                    {
                        Entity.LatitudeDirection = value;
                        this.AddConditionalIsDirty();
                        this.OnLatitudeDirectionChanged();
                    }

                    RaisePropertyChanged(() => this.LatitudeDirection);
                }
            }
        }

        /// <summary>
        /// This is the first field that ResetSeaTrialProperties clears, so its Changed hook runs
        /// while every other sea-trial field still holds its old value.
        /// </summary>
        public int? LatitudeMinutes
        {
            get { return Entity != null ? Entity.LatitudeMinutes : null; }
            set
            {
                if (Entity != null)
                {
                    OnLatitudeMinutesChanging(ref value);

                    if (!Equals(Entity.LatitudeMinutes, value))
                    {
                        Entity.LatitudeMinutes = value;
                        this.AddConditionalIsDirty();
                        this.OnLatitudeMinutesChanged();
                    }

                    RaisePropertyChanged(() => this.LatitudeMinutes);
                }
            }
        }

        /// <summary>
        /// Same pattern as LatitudeDegrees. A change here also leaves LatLong without a
        /// notification of its own.
        /// </summary>
        public int? LongitudeDegrees
        {
            get { return Entity != null ? Entity.LongitudeDegrees : null; }
            set
            {
                if (Entity != null)
                {
                    OnLongitudeDegreesChanging(ref value);

                    if (!Equals(Entity.LongitudeDegrees, value))
                    {
                        Entity.LongitudeDegrees = value;
                        this.AddConditionalIsDirty();
                        this.OnLongitudeDegreesChanged();
                    }

                    RaisePropertyChanged(() => this.LongitudeDegrees);
                }
            }
        }

        /// <summary>
        /// Compared ordinally, like LatitudeDirection. It is cleared after both latitude and
        /// longitude numbers during a reset.
        /// </summary>
        public string LongitudeDirection
        {
            get { return Entity != null ? Entity.LongitudeDirection : null; }
            set
            {
                if (Entity != null)
                {
                    OnLongitudeDirectionChanging(ref value);

                    if (!Equals(Entity.LongitudeDirection, value))
                    {
                        Entity.LongitudeDirection = value;
                        this.AddConditionalIsDirty();
                        this.OnLongitudeDirectionChanged();
                    }

                    RaisePropertyChanged(() => this.LongitudeDirection);
                }
            }
        }

        /// <summary>
        /// Cleared third during a reset, after LatitudeMinutes and LatitudeDegrees and before
        /// LongitudeDegrees.
        /// </summary>
        public int? LongitudeMinutes
        {
            get { return Entity != null ? Entity.LongitudeMinutes : null; }
            set
            {
                if (Entity != null)
                {
                    OnLongitudeMinutesChanging(ref value);

                    if (!Equals(Entity.LongitudeMinutes, value))
                    {
                        Entity.LongitudeMinutes = value;
                        this.AddConditionalIsDirty();
                        this.OnLongitudeMinutesChanged();
                    }

                    RaisePropertyChanged(() => this.LongitudeMinutes);
                }
            }
        }

        /// <summary>
        /// This property is normally set by CalculateMidDraft from the after and forward drafts. A
        /// value set directly is stored the same way.
        /// </summary>
        public decimal? MidShiftDraft
        {
            // Unlike the forward and after drafts, ResetSeaTrialProperties does not set this to
            // null, so a mid draft stored earlier stays after the switch away from a sea trial.
            get { return Entity != null ? Entity.MidShiftDraft : null; }
            set
            {
                if (Entity != null)
                {
                    OnMidShiftDraftChanging(ref value);

                    if (!Equals(Entity.MidShiftDraft, value))
                    {
                        Entity.MidShiftDraft = value;
                        this.AddConditionalIsDirty();
                        this.OnMidShiftDraftChanged();
                    }

                    RaisePropertyChanged(() => this.MidShiftDraft);
                }
            }
        }

        /// <summary>
        /// The identifier is stored as given and compared ordinally. Reassigning the same string
        /// instance or an equal string leaves the record clean.
        /// </summary>
        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPgrIdChanging(ref value);

                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        this.AddConditionalIsDirty();
                        this.OnPgrIdChanged();
                    }

                    RaisePropertyChanged(() => this.PgrId);
                }
            }
        }

        /// <summary>
        /// OnPlaceChanging runs before the comparison. Typing the stored text with extra spaces
        /// around it therefore leaves the record clean.
        /// </summary>
        public string Place
        {
            get { return Entity != null ? Entity.Place : null; }
            set
            {
                if (Entity != null)
                {
                    OnPlaceChanging(ref value);

                    if (!Equals(Entity.Place, value))
                    {
                        Entity.Place = value;
                        this.AddConditionalIsDirty();
                        this.OnPlaceChanged();
                    }

                    RaisePropertyChanged(() => this.Place);
                }
            }
        }

        /// <summary>
        /// Cleared by ResetSeaTrialProperties right after Displacement and before the air and
        /// engine-room temperatures.
        /// </summary>
        public decimal? PropellerImmersion
        {
            get { return Entity != null ? Entity.PropellerImmersion : null; }
            set
            {
                if (Entity != null)
                {
                    OnPropellerImmersionChanging(ref value);

                    if (!Equals(Entity.PropellerImmersion, value))
                    {
                        Entity.PropellerImmersion = value;
                        this.AddConditionalIsDirty();
                        this.OnPropellerImmersionChanged();
                    }

                    RaisePropertyChanged(() => this.PropellerImmersion);
                }
            }
        }

        /// <summary>
        /// Same as PgrId: an ordinal string comparison decides dirtiness, and the reset does not
        /// touch it.
        /// </summary>
        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);

                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        this.AddConditionalIsDirty();
                        this.OnPtrIdChanged();
                    }

                    RaisePropertyChanged(() => this.PtrId);
                }
            }
        }

        /// <summary>
        /// Cleared by ResetSeaTrialProperties, after SeaWaterTemp and before
        /// SeaWaterSpecificGravity.
        /// </summary>
        public decimal? SeaWaterDepth
        {
            get { return Entity != null ? Entity.SeaWaterDepth : null; }
            set
            {
                if (Entity != null)
                {
                    OnSeaWaterDepthChanging(ref value);

                    if (!Equals(Entity.SeaWaterDepth, value))
                    {
                        Entity.SeaWaterDepth = value;
                        this.AddConditionalIsDirty();
                        this.OnSeaWaterDepthChanged();
                    }

                    RaisePropertyChanged(() => this.SeaWaterDepth);
                }
            }
        }

        /// <summary>
        /// Decimal equality applies here too. Entering 1.0250 over a stored 1.025 is no change, and
        /// the stored scale is kept.
        /// </summary>
        public decimal? SeaWaterSpecificGravity
        {
            get { return Entity != null ? Entity.SeaWaterSpecificGravity : null; }
            set
            {
                if (Entity != null)
                {
                    OnSeaWaterSpecificGravityChanging(ref value);

                    if (!Equals(Entity.SeaWaterSpecificGravity, value))
                    {
                        Entity.SeaWaterSpecificGravity = value;
                        this.AddConditionalIsDirty();
                        this.OnSeaWaterSpecificGravityChanged();
                    }

                    RaisePropertyChanged(() => this.SeaWaterSpecificGravity);
                }
            }
        }

        /// <summary>
        /// This is the first of the sea-water readings cleared by a reset, immediately after the
        /// two drafts.
        /// </summary>
        public decimal? SeaWaterTemp
        {
            get { return Entity != null ? Entity.SeaWaterTemp : null; }
            set
            {
                if (Entity != null)
                {
                    OnSeaWaterTempChanging(ref value);

                    if (!Equals(Entity.SeaWaterTemp, value))
                    {
                        Entity.SeaWaterTemp = value;
                        this.AddConditionalIsDirty();
                        this.OnSeaWaterTempChanged();
                    }

                    RaisePropertyChanged(() => this.SeaWaterTemp);
                }
            }
        }

        /// <summary>
        /// This is the last field that ResetSeaTrialProperties clears before it invokes the runs
        /// callback, so the callback sees every listed field already null.
        /// </summary>
        public string TalIdCargoDetail
        {
            get { return Entity != null ? Entity.TalIdCargoDetail : null; }
            set
            {
                if (Entity != null)
                {
                    OnTalIdCargoDetailChanging(ref value);

                    if (!Equals(Entity.TalIdCargoDetail, value))
                    {
                        Entity.TalIdCargoDetail = value;
                        this.AddConditionalIsDirty();
                        this.OnTalIdCargoDetailChanged();
                    }

                    RaisePropertyChanged(() => this.TalIdCargoDetail);
                }
            }
        }

        /// <summary>
        /// Nothing in this setter touches SelectedTrialType or IsSeaTrial. The sea-trial state
        /// changes only through the SelectedTrialType setter.
        /// </summary>
        public string TalIdTrialType
        {
            get { return Entity != null ? Entity.TalIdTrialType : null; }
            set
            {
                if (Entity != null)
                {
                    OnTalIdTrialTypeChanging(ref value);

                    if (!Equals(Entity.TalIdTrialType, value))
                    {
                        Entity.TalIdTrialType = value;
                        this.AddConditionalIsDirty();
                        this.OnTalIdTrialTypeChanged();
                    }

                    RaisePropertyChanged(() => this.TalIdTrialType);
                }
            }
        }

        /// <summary>
        /// OnTrailDateChanging may turn a future date into null before it is compared and stored.
        /// </summary>
        public DateTime? TrailDate
        {
            // DateTime equality compares ticks only. The same instant supplied with a different
            // Kind counts as unchanged, and the stored value with its original Kind is kept.
            get { return Entity != null ? Entity.TrailDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnTrailDateChanging(ref value);

                    if (!Equals(Entity.TrailDate, value))
                    {
                        Entity.TrailDate = value;
                        this.AddConditionalIsDirty();
                        this.OnTrailDateChanged();
                    }

                    RaisePropertyChanged(() => this.TrailDate);
                }
            }
        }

        /// <summary>
        /// Stored as given. The comparison is ordinal and case-sensitive, and no other property in
        /// this file reacts to it.
        /// </summary>
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);

                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        this.AddConditionalIsDirty();
                        this.OnVesIdChanged();
                    }

                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        /// <summary>
        /// Same string pattern as VesId. No setter here derives anything from it.
        /// </summary>
        public string VptId
        {
            get { return Entity != null ? Entity.VptId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVptIdChanging(ref value);

                    if (!Equals(Entity.VptId, value))
                    {
                        Entity.VptId = value;
                        this.AddConditionalIsDirty();
                        this.OnVptIdChanged();
                    }

                    RaisePropertyChanged(() => this.VptId);
                }
            }
        }

        /// <summary>
        /// Free text is compared exactly. Adding one trailing space therefore marks the record
        /// dirty unless OnCommentsChanging alters the text first.
        /// </summary>
        public string Comments
        {
            get { return Entity != null ? Entity.Comments : null; }
            set
            {
                if (Entity != null)
                {
                    OnCommentsChanging(ref value);

                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        this.AddConditionalIsDirty();
                        this.OnCommentsChanged();
                    }

                    RaisePropertyChanged(() => this.Comments);
                }
            }
        }

        /// <summary>
        /// Integer equality decides dirtiness: 5 over a stored 5 is no change, and 5 over null is a
        /// change. The sea-trial reset leaves it alone.
        /// </summary>
        public int? COBrandId
        {
            get { return Entity != null ? Entity.COBrandId : null; }
            set
            {
                if (Entity != null)
                {
                    OnCOBrandIdChanging(ref value);

                    if (!Equals(Entity.COBrandId, value))
                    {
                        Entity.COBrandId = value;
                        this.AddConditionalIsDirty();
                        this.OnCOBrandIdChanged();
                    }

                    RaisePropertyChanged(() => this.COBrandId);
                }
            }
        }

        /// <summary>
        /// Ordinal string comparison, and kept through the sea-trial reset together with the other
        /// fuel and oil fields.
        /// </summary>
        public string FOFuelId
        {
            get { return Entity != null ? Entity.FOFuelId : null; }
            set
            {
                if (Entity != null)
                {
                    OnFOFuelIdChanging(ref value);

                    if (!Equals(Entity.FOFuelId, value))
                    {
                        Entity.FOFuelId = value;
                        this.AddConditionalIsDirty();
                        this.OnFOFuelIdChanged();
                    }

                    RaisePropertyChanged(() => this.FOFuelId);
                }
            }
        }

        /// <summary>
        /// This uses Set from MVVM Light, which raises the change notification only when the value
        /// differs.
        /// </summary>
        public bool IsViewMode
        {
            // This has no entity behind it, so IsViewMode keeps working while Entity is null.
            get { return _isViewMode; }
            set
            {
                // Set compares with the default equality for bool and returns whether a change
                // happened. That return value is not used here.
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }
        /// <summary>
        /// Changing the selection re-derives IsSeaTrial by comparing the attribute id with the
        /// sea-trial key.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Vessel.PerformanceTrialAttribute SelectedTrialType
        {
            get { return _selectedTrialType; }
            set
            {
                
                // IsSeaTrial is updated only when the selection changed. A null selection leaves
                // IsSeaTrial as it was.
                if (Set(() => SelectedTrialType, ref _selectedTrialType, value))
                {
                   
                    // Choosing any type whose id differs from the sea-trial key sets IsSeaTrial to
                    // false, which clears the sea-trial fields. Choosing the sea-trial type again
                    // sets IsSeaTrial to true but does not bring the cleared values back.
                    if (_selectedTrialType != null)
                       IsSeaTrial =  _selectedTrialType.TrialAttributeId.Equals(EnumsHelper.GetKeyValue(VesselPerformanceTrialType.SeaTrial));
                }
            }
           
        }
        private string _latLong;
        /// <summary>
        /// There is no setter, so a two-way binding cannot write here. Position setters raise
        /// notifications only for their own part, so a view shows fresh text only when a
        /// notification for LatLong itself is raised.
        /// </summary>
        public string LatLong
        {
            // The text is rebuilt on every read from the current parts. The field only keeps the
            // last result and is never read.
            get { return _latLong = GetLatLong();  }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                // Only the reference is stored. Set raises a notification when a different
                // instance is assigned, judged by the header view model's default equality.
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// This is kept outside the entity and starts false. Its value comes from SelectedTrialType
        /// or from direct assignment.
        /// </summary>
        private bool _isSeaTrial;
        /// <summary>
        /// Switching from true to false blanks every field that belongs only to sea trials.
        /// Switching to true changes no data.
        /// </summary>
        public bool IsSeaTrial
        {
            get { return _isSeaTrial; }
            set
            {
                // The reset runs only when Set reports an actual change. Setting false again while
                // already false does not clear fields a second time.
                if (Set(() => IsSeaTrial, ref _isSeaTrial, value))
                {

                    //VE-866 mark disabled fields as blank
                    if(!_isSeaTrial)
                    {
                        // This runs after Set has already stored false and raised PropertyChanged
                        // for IsSeaTrial, so bindings have switched state before any field is
                        // blanked.
                        ResetSeaTrialProperties();
                    }
                 
                }
            }
        }

        /// <summary>
        /// Each assignment goes through its property setter. A field that held a value is therefore
        /// marked dirty and raises its change, and its Changed hook runs. Fields that are already
        /// null stay clean. The fuel and oil grades, viscosities and temperatures are not touched.
        /// </summary>
        private void ResetSeaTrialProperties()
        {
            // Each null assignment runs the full setter, including the Changing hook. That hook
            // may replace null with another value before it is compared and stored.
            this.LatitudeMinutes = null;
            this.LatitudeDegrees = null;
            this.LongitudeMinutes = null;
            this.LongitudeDegrees = null;
            this.LatitudeDirection = null;
            this.LongitudeDirection = null;
            // Clearing the drafts makes their sea-trial required checks irrelevant, because
            // IsSeaTrial is already false when this runs.
            this.ForwardDraft = null;
            this.AfterShiftDraft = null;
            // The sea-water, displacement, immersion and temperature readings are cleared in this
            // order. Each Changed hook sees the fields above it already null and the fields below
            // it unchanged.
            this.SeaWaterTemp = null;
            this.SeaWaterDepth = null;
            this.SeaWaterSpecificGravity = null;
            this.Displacement = null;
            this.PropellerImmersion = null;
            this.AirTemperature = null;
            this.EngineRoomTemperature = null;
            // When this runs, the cargo detail field is cleared, and the runs callback is only
            // invoked after it.
            this.TalIdCargoDetail = null;
            // The callback is optional. Without one, only the fields of this trial are blanked.
            if (ResetSeaTrialPropertiesFromRuns != null)
            {
                //VE-868 marked disabled runs as blank
                ResetSeaTrialPropertiesFromRuns();
            }
        }
        /// <summary>
        /// These are the hook declarations. A Changing hook receives the value by ref and may
        /// rewrite it before the comparison. A Changed hook runs after the entity has been updated.
        /// A hook without an implementing part does nothing when called.
        /// </summary>
        partial void OnAfterShiftDraftChanging(ref decimal? value);
        partial void OnAfterShiftDraftChanged();
        partial void OnAirTemperatureChanging(ref decimal? value);
        partial void OnAirTemperatureChanged();
        partial void OnCoTemperatureChanging(ref decimal? value);
        partial void OnCoTemperatureChanged();
        partial void OnCoViscosityChanging(ref decimal? value);
        partial void OnCoViscosityChanged();
        partial void OnDeletedChanging(ref bool? value);
        partial void OnDeletedChanged();
        partial void OnDisplacementChanging(ref decimal? value);
        partial void OnDisplacementChanged();
        partial void OnEngineRoomTemperatureChanging(ref decimal? value);
        partial void OnEngineRoomTemperatureChanged();
        partial void OnForwardDraftChanging(ref decimal? value);
        partial void OnForwardDraftChanged();
        partial void OnFoTemperatureChanging(ref decimal? value);
        partial void OnFoTemperatureChanged();
        partial void OnFoViscosityChanging(ref decimal? value);
        partial void OnFoViscosityChanged();
        partial void OnGrdIdCoGradeChanging(ref string value);
        partial void OnGrdIdCoGradeChanged();
        partial void OnGrdIdFoGradeChanging(ref string value);
        partial void OnGrdIdFoGradeChanged();
        partial void OnLatitudeDegreesChanging(ref int? value);
        partial void OnLatitudeDirectionChanging(ref string value);
        partial void OnLatitudeMinutesChanging(ref int? value);
        partial void OnLongitudeDegreesChanging(ref int? value);
        partial void OnLongitudeDirectionChanging(ref string value);
        partial void OnLongitudeMinutesChanging(ref int? value);
        partial void OnMidShiftDraftChanging(ref decimal? value);
        partial void OnMidShiftDraftChanged();
        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
        partial void OnPlaceChanged();
        partial void OnPropellerImmersionChanging(ref decimal? value);
        partial void OnPropellerImmersionChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnSeaWaterDepthChanging(ref decimal? value);
        partial void OnSeaWaterDepthChanged();
        partial void OnSeaWaterSpecificGravityChanging(ref decimal? value);
        partial void OnSeaWaterSpecificGravityChanged();
        partial void OnSeaWaterTempChanging(ref decimal? value);
        partial void OnSeaWaterTempChanged();
        partial void OnTalIdCargoDetailChanging(ref string value);
        partial void OnTalIdCargoDetailChanged();
        partial void OnTalIdTrialTypeChanging(ref string value);
        partial void OnTalIdTrialTypeChanged();
        partial void OnTrailDateChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnVptIdChanging(ref string value);
        partial void OnVptIdChanged();
        partial void OnCommentsChanging(ref string value);
        partial void OnCommentsChanged();
        partial void OnCOBrandIdChanging(ref int? value);
        partial void OnCOBrandIdChanged();
        partial void OnFOFuelIdChanging(ref string value);
        partial void OnFOFuelIdChanged();
    }
}
