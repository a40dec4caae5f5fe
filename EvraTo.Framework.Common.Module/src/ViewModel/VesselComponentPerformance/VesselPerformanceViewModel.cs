/*
 * Wraps a VesselPerformance entity as a bindable view model for a vessel performance trial. Each
 * wrapped property writes through to the entity, marks the record dirty and raises its change
 * notice, and some of them start recalculations. Edits to positions and times rebuild the
 * measuring period and the speed over ground, and a new speed over ground then recomputes the true
 * wind direction. Results go out to other screens as MvvmLight Messenger messages. The trial date
 * and the hour and minute fields live only in the view model and are loaded by OnInitialised,
 * which every constructor calls. A caller picks the validation rules by calling
 * CreateMonthlyValidations or CreateMainGeneratorMonthlyValidations, and ExecuteSave adjusts the
 * entity before it sends it to the data service.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using VesselPerformance = EvraTo.Contracts.DtoClasses.VesselPerformance;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance
{
    public partial class VesselPerformanceViewModel : BaseEntityWrapper<VesselPerformance>
    {
        #region Member Variables
        /// <summary>
        /// Start latitude in signed decimal degrees. Only CalculateSpeedOverGround writes it,
        /// rebuilding it from the degree and minute properties and then applying the south sign, so
        /// between calls it holds the last computed value.
        /// </summary>
        private double _startLatitude = 0;

        private double _endLatitude = 0;

        /// <summary>
        /// The longitude fields follow the same pattern as the latitude ones, with "W" rather than
        /// "S" making the value negative.
        /// </summary>
        private double _startLongitude = 0;

        private double _endLongitude = 0;

        /// <summary>
        /// Holds the last measuring period worked out from the four hour and minute fields.
        /// RefeshEngineDetailsMeasuringPeriod sends this stored value, so it must be computed
        /// before that message goes out.
        /// </summary>
        private double _measuringPeriod = 0;
        #endregion

        #region Public Properties

        /// <summary>
        /// This value is held in the view model and copied into the entity's PerformanceDate on
        /// every change. ExecuteSave overwrites PerformanceDate again with the date part only.
        /// </summary>
        public DateTime? PerformanceTrialDate
        {
            get
            {
                return this._performanceTrialDate;
            }
            set
            {
                // The block runs only when Set reports that the value changed, so picking the same
                // date again neither copies it to PerformanceDate nor sends the message.
                if (Set(() => PerformanceTrialDate, ref this._performanceTrialDate, value))
                {
                    // PerformanceDate's own setter marks the record dirty and raises its change.
                    // The token message goes out only after CreateMainGeneratorMonthlyValidations
                    // has set _isMainGenerator.
                    PerformanceDate = value;
                    // The flag is false until CreateMainGeneratorMonthlyValidations runs, so for
                    // monthly screens a date change updates the entity without sending anything.
                    if (_isMainGenerator)
                        Messenger.Default.Send(PerformanceTrialDate, "MainGeneratorMonthlyPerformanceOverHulDetailToken");
                }
            }
        }

        /// <summary>
        /// No range check is made on the hour here. The value goes straight into
        /// Calculate_MeasuringPeriod and into the Duration text.
        /// </summary>
        public int? StartTimeHours
        {
            get
            {
                return this._startTimeHours;
            }
            set
            {
                // The hour and minute fields live only in the view model. They are not written
                // back to StartTime or EndTime, so only the DateTime pickers change what is saved.
                if (Set(() => StartTimeHours, ref this._startTimeHours, value))
                {
                    // Speed over ground is recomputed before Duration is raised, so a bound
                    // display that reads both sees the new period and speed together.
                    CalculateSpeedOverGround();
                    RaisePropertyChanged(() => Duration);
                }
            }
        }

        /// <summary>
        /// This follows StartTimeHours, and every change runs a full recalculation of the measuring
        /// period and the speed over ground.
        /// </summary>
        public int? StartTimeMinutes
        {
            get
            {
                return this._startTimeMinutes;
            }
            set
            {
                if (Set(() => StartTimeMinutes, ref this._startTimeMinutes, value))
                {
                    CalculateSpeedOverGround();
                    RaisePropertyChanged(() => Duration);
                }
            }
        }

        /// <summary>
        /// OnEndTimeChanged writes this field whenever EndTime changes, so a user edit here and a
        /// picker change both reach CalculateSpeedOverGround.
        /// </summary>
        public int? EndTimeHours
        {
            get
            {
                return this._endTimeHours;
            }
            set
            {
                if (Set(() => EndTimeHours, ref this._endTimeHours, value))
                {
                    CalculateSpeedOverGround();
                    RaisePropertyChanged(() => Duration);
                }
            }
        }

        public int? EndTimeMinutes
        {
            get
            {
                return this._endTimeMinutes;
            }
            set
            {
                if (Set(() => EndTimeMinutes, ref this._endTimeMinutes, value))
                {
                    CalculateSpeedOverGround();
                    RaisePropertyChanged(() => Duration);
                }
            }
        }

        /// <summary>
        /// This getter is rebuilt on each read, and the _duration field only keeps a copy of the
        /// last text. Change notices are raised by the time setters.
        /// </summary>
        public string Duration
        {
            // Duration has no setter. Bindings learn of changes only through the notices raised by
            // the four time setters.
            get
            {
                return _duration = GetDuration();
            }
        }

        /// <summary>
        /// The text is rebuilt on each read. The coordinate change handlers raise its change
        /// notice.
        /// </summary>
        public string StartDirection
        {
            // StartDirection has no setter, and the start coordinate handlers raise its notice
            // after each recalculation.
            get
            {
                return _startDirection = GetStartDirection();
            }
        }

        /// <summary>
        /// The end coordinate handlers raise this notice, so the text stays in step with the six
        /// end position parts.
        /// </summary>
        public string EndDirection
        {
            get
            {
                return _endDirection = GetEndDirection();
            }
        }

        /// <summary>
        /// The entity-backed properties from here on share one pattern: a Changing hook that may
        /// rewrite the value, an equality check against the entity, then dirty marking and a
        /// Changed hook only on a real change.
        /// </summary>
        public decimal? AfterShiftDraft
        {
            get
            {
                // With no entity the getter returns null, so bound controls show a blank rather
                // than throwing.
                return this.Entity?.AfterShiftDraft;
            }
            set
            {
                // Without an entity the assignment is dropped and no notice is raised, so a value
                // typed before the entity exists is lost.
                if (Entity != null)
                {
                    // The hook gets the value by reference, and the later comparison and write use
                    // whatever the hook leaves in value.
                    OnAfterShiftDraftChanging(ref value);
                    // The setter raises its change notice even when the value is unchanged. Dirty
                    // marking and the change handler run only when the value differs from the one
                    // in the entity.
                    if (!object.Equals(Entity.AfterShiftDraft, value))
                    {
                        Entity.AfterShiftDraft = value;
                        AddConditionalIsDirty();
                        OnAfterShiftDraftChanged();
                    }
                    RaisePropertyChanged(() => AfterShiftDraft);
                }
            }
        }

        /// <summary>
        /// CreateMonthlyValidations requires this id to be non-blank. Whitespace counts as blank
        /// there, even though the setter stores it as given.
        /// </summary>
        public string CargoDetailId
        {
            get
            {
                return this.Entity?.CargoDetailId;
            }
            set
            {
                if (Entity != null)
                {
                    OnCargoDetailIdChanging(ref value);
                    if (!object.Equals(Entity.CargoDetailId, value))
                    {
                        Entity.CargoDetailId = value;
                        AddConditionalIsDirty();
                        OnCargoDetailIdChanged();
                    }
                    RaisePropertyChanged(() => CargoDetailId);
                }
            }
        }

        /// <summary>
        /// ExecuteSave sets Deleted to false directly on the entity it saves, so a value set here
        /// does not survive a save.
        /// </summary>
        public bool? Deleted
        {
            get
            {
                return this.Entity?.Deleted;
            }
            set
            {
                if (Entity != null)
                {
                    OnDeletedChanging(ref value);
                    if (!object.Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        AddConditionalIsDirty();
                        OnDeletedChanged();
                    }
                    RaisePropertyChanged(() => Deleted);
                }
            }
        }

        /// <summary>
        /// Under the monthly rules displacement must be above 0 and at most 999999999.99, and a
        /// blank value is reported first.
        /// </summary>
        public decimal? Displacement
        {
            get
            {
                return this.Entity?.Displacement;
            }
            set
            {
                if (Entity != null)
                {
                    OnDisplacementChanging(ref value);
                    if (!object.Equals(Entity.Displacement, value))
                    {
                        Entity.Displacement = value;
                        AddConditionalIsDirty();
                        OnDisplacementChanged();
                    }
                    RaisePropertyChanged(() => Displacement);
                }
            }
        }

        /// <summary>
        /// Each of the six end position setters runs its own handler, so changing one part of the
        /// end position recomputes speed over ground once.
        /// </summary>
        public int? EndLatitudeDegrees
        {
            get
            {
                return this.Entity?.EndLatitudeDegrees;
            }
            set
            {
                if (Entity != null)
                {
                    OnEndLatitudeDegreesChanging(ref value);
                    if (!object.Equals(Entity.EndLatitudeDegrees, value))
                    {
                        Entity.EndLatitudeDegrees = value;
                        AddConditionalIsDirty();
                        OnEndLatitudeDegreesChanged();
                    }
                    RaisePropertyChanged(() => EndLatitudeDegrees);
                }
            }
        }

        public string EndLatitudeDirection
        {
            get
            {
                return this.Entity?.EndLatitudeDirection;
            }
            set
            {
                if (Entity != null)
                {
                    OnEndLatitudeDirectionChanging(ref value);
                    if (!object.Equals(Entity.EndLatitudeDirection, value))
                    {
                        Entity.EndLatitudeDirection = value;
                        AddConditionalIsDirty();
                        OnEndLatitudeDirectionChanged();
                    }
                    RaisePropertyChanged(() => EndLatitudeDirection);
                }
            }
        }

        public int? EndLatitudeMinutes
        {
            get
            {
                return this.Entity?.EndLatitudeMinutes;
            }
            set
            {
                if (Entity != null)
                {
                    OnEndLatitudeMinutesChanging(ref value);
                    if (!object.Equals(Entity.EndLatitudeMinutes, value))
                    {
                        Entity.EndLatitudeMinutes = value;
                        AddConditionalIsDirty();
                        OnEndLatitudeMinutesChanged();
                    }
                    RaisePropertyChanged(() => EndLatitudeMinutes);
                }
            }
        }

        public int? EndLongitudeDegrees
        {
            get
            {
                return this.Entity?.EndLongitudeDegrees;
            }
            set
            {
                if (Entity != null)
                {
                    OnEndLongitudeDegreesChanging(ref value);
                    if (!object.Equals(Entity.EndLongitudeDegrees, value))
                    {
                        Entity.EndLongitudeDegrees = value;
                        AddConditionalIsDirty();
                        OnEndLongitudeDegreesChanged();
                    }
                    RaisePropertyChanged(() => EndLongitudeDegrees);
                }
            }
        }

        public string EndLongitudeDirection
        {
            get
            {
                return this.Entity?.EndLongitudeDirection;
            }
            set
            {
                if (Entity != null)
                {
                    OnEndLongitudeDirectionChanging(ref value);
                    if (!object.Equals(Entity.EndLongitudeDirection, value))
                    {
                        Entity.EndLongitudeDirection = value;
                        AddConditionalIsDirty();
                        OnEndLongitudeDirectionChanged();
                    }
                    RaisePropertyChanged(() => EndLongitudeDirection);
                }
            }
        }

        public int? EndLongitudeMinutes
        {
            get
            {
                return this.Entity?.EndLongitudeMinutes;
            }
            set
            {
                if (Entity != null)
                {
                    OnEndLongitudeMinutesChanging(ref value);
                    if (!object.Equals(Entity.EndLongitudeMinutes, value))
                    {
                        Entity.EndLongitudeMinutes = value;
                        AddConditionalIsDirty();
                        OnEndLongitudeMinutesChanged();
                    }
                    RaisePropertyChanged(() => EndLongitudeMinutes);
                }
            }
        }

        /// <summary>
        /// A change here runs OnEndTimeChanged, which copies the hour and minute into EndTimeHours
        /// and EndTimeMinutes. Those copies, not EndTime, feed the measuring period.
        /// </summary>
        public DateTime? EndTime
        {
            get
            {
                return this.Entity?.EndTime;
            }
            set
            {
                if (Entity != null)
                {
                    OnEndTimeChanging(ref value);
                    // The comparison includes seconds, so a new seconds value still counts as a
                    // change and re-copies the hour and minute. Their own setters then see equal
                    // values and skip the recalculation.
                    if (!object.Equals(Entity.EndTime, value))
                    {
                        Entity.EndTime = value;
                        AddConditionalIsDirty();
                        OnEndTimeChanged();
                    }
                    RaisePropertyChanged(() => EndTime);
                }
            }
        }

        /// <summary>
        /// A change to the forward draft does not recompute the mid draft from the handlers shown
        /// in this class. The mid draft keeps its value until it is set separately.
        /// </summary>
        public decimal? ForwardDraft
        {
            get
            {
                return this.Entity?.ForwardDraft;
            }
            set
            {
                if (Entity != null)
                {
                    OnForwardDraftChanging(ref value);
                    if (!object.Equals(Entity.ForwardDraft, value))
                    {
                        Entity.ForwardDraft = value;
                        AddConditionalIsDirty();
                        OnForwardDraftChanged();
                    }
                    RaisePropertyChanged(() => ForwardDraft);
                }
            }
        }

        /// <summary>
        /// The monthly rules check only the upper bound here, so a blank or zero mid draft passes
        /// validation.
        /// </summary>
        public decimal? MidShiftDraft
        {
            get
            {
                return this.Entity?.MidShiftDraft;
            }
            set
            {
                if (Entity != null)
                {
                    OnMidShiftDraftChanging(ref value);
                    if (!object.Equals(Entity.MidShiftDraft, value))
                    {
                        Entity.MidShiftDraft = value;
                        AddConditionalIsDirty();
                        OnMidShiftDraftChanged();
                    }
                    RaisePropertyChanged(() => MidShiftDraft);
                }
            }
        }

        /// <summary>
        /// PerformanceTrialDate copies every change into this property, and ExecuteSave overwrites
        /// it with the date part just before saving.
        /// </summary>
        public DateTime? PerformanceDate
        {
            get
            {
                return this.Entity?.PerformanceDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnPerformanceDateChanging(ref value);
                    if (!object.Equals(Entity.PerformanceDate, value))
                    {
                        Entity.PerformanceDate = value;
                        AddConditionalIsDirty();
                        OnPerformanceDateChanged();
                    }
                    RaisePropertyChanged(() => PerformanceDate);
                }
            }
        }

        /// <summary>
        /// OnInitialised treats any non-null id as a saved record, including an empty string.
        /// ExecuteSave writes the id returned by the server straight to the entity and skips this
        /// setter.
        /// </summary>
        public string PerformanceId
        {
            get
            {
                return this.Entity?.PerformanceId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPerformanceIdChanging(ref value);
                    if (!object.Equals(Entity.PerformanceId, value))
                    {
                        Entity.PerformanceId = value;
                        AddConditionalIsDirty();
                        OnPerformanceIdChanged();
                    }
                    RaisePropertyChanged(() => PerformanceId);
                }
            }
        }

        public string PgrId
        {
            get
            {
                return this.Entity?.PgrId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPgrIdChanging(ref value);
                    if (!object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        /// <summary>
        /// RefeshEngineDetailsCalculateEngineDistance sends this pitch to listeners, with a blank
        /// pitch sent as 0.
        /// </summary>
        public decimal? PropellerPitch
        {
            get
            {
                return this.Entity?.PropellerPitch;
            }
            set
            {
                if (Entity != null)
                {
                    OnPropellerPitchChanging(ref value);
                    if (!object.Equals(Entity.PropellerPitch, value))
                    {
                        Entity.PropellerPitch = value;
                        AddConditionalIsDirty();
                        OnPropellerPitchChanged();
                    }
                    RaisePropertyChanged(() => PropellerPitch);
                }
            }
        }

        public string PtrId
        {
            get
            {
                return this.Entity?.PtrId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        /// <summary>
        /// The monthly rules require a heading but check no range, so any integer, including a
        /// negative one, passes.
        /// </summary>
        public int? ShipHeading
        {
            get
            {
                return this.Entity?.ShipHeading;
            }
            set
            {
                if (Entity != null)
                {
                    OnShipHeadingChanging(ref value);
                    if (!object.Equals(Entity.ShipHeading, value))
                    {
                        Entity.ShipHeading = value;
                        AddConditionalIsDirty();
                        OnShipHeadingChanged();
                    }
                    RaisePropertyChanged(() => ShipHeading);
                }
            }
        }

        /// <summary>
        /// Slip is not computed in this class. A new speed over ground sends the "CalculateSlip"
        /// message, and a listener is expected to set this value.
        /// </summary>
        public decimal? Slip
        {
            get
            {
                return this.Entity?.Slip;
            }
            set
            {
                if (Entity != null)
                {
                    OnSlipChanging(ref value);
                    if (!object.Equals(Entity.Slip, value))
                    {
                        Entity.Slip = value;
                        AddConditionalIsDirty();
                        OnSlipChanged();
                    }
                    RaisePropertyChanged(() => Slip);
                }
            }
        }

        /// <summary>
        /// CalculateSpeedOverGround writes this property, and a real change here runs
        /// OnSpeedOverGroundChanged, which recomputes true wind direction and asks for slip.
        /// </summary>
        public decimal? SpeedOverGround
        {
            get
            {
                return this.Entity?.SpeedOverGround;
            }
            set
            {
                if (Entity != null)
                {
                    OnSpeedOverGroundChanging(ref value);
                    // Decimal equality compares values rather than scale, so a recalculation that
                    // gives 12.50 when 12.5 is stored counts as unchanged and triggers nothing.
                    if (!object.Equals(Entity.SpeedOverGround, value))
                    {
                        Entity.SpeedOverGround = value;
                        AddConditionalIsDirty();
                        OnSpeedOverGroundChanged();
                    }
                    RaisePropertyChanged(() => SpeedOverGround);
                }
            }
        }

        /// <summary>
        /// The monthly rules require speed over water above 0 and at most 999999999.99. Nothing in
        /// this class calculates it.
        /// </summary>
        public decimal? SpeedOverWater
        {
            get
            {
                return this.Entity?.SpeedOverWater;
            }
            set
            {
                if (Entity != null)
                {
                    OnSpeedOverWaterChanging(ref value);
                    if (!object.Equals(Entity.SpeedOverWater, value))
                    {
                        Entity.SpeedOverWater = value;
                        AddConditionalIsDirty();
                        OnSpeedOverWaterChanged();
                    }
                    RaisePropertyChanged(() => SpeedOverWater);
                }
            }
        }

        /// <summary>
        /// The start position setters work like the end ones, except that their handlers raise
        /// StartDirection rather than EndDirection.
        /// </summary>
        public int? StartLatitudeDegrees
        {
            get
            {
                return this.Entity?.StartLatitudeDegrees;
            }
            set
            {
                if (Entity != null)
                {
                    OnStartLatitudeDegreesChanging(ref value);
                    if (!object.Equals(Entity.StartLatitudeDegrees, value))
                    {
                        Entity.StartLatitudeDegrees = value;
                        AddConditionalIsDirty();
                        OnStartLatitudeDegreesChanged();
                    }
                    RaisePropertyChanged(() => StartLatitudeDegrees);
                }
            }
        }

        public string StartLatitudeDirection
        {
            get
            {
                return this.Entity?.StartLatitudeDirection;
            }
            set
            {
                if (Entity != null)
                {
                    OnStartLatitudeDirectionChanging(ref value);
                    if (!object.Equals(Entity.StartLatitudeDirection, value))
                    {
                        Entity.StartLatitudeDirection = value;
                        AddConditionalIsDirty();
                        OnStartLatitudeDirectionChanged();
                    }
                    RaisePropertyChanged(() => StartLatitudeDirection);
                }
            }
        }

        public int? StartLatitudeMinutes
        {
            get
            {
                return this.Entity?.StartLatitudeMinutes;
            }
            set
            {
                if (Entity != null)
                {
                    OnStartLatitudeMinutesChanging(ref value);
                    if (!object.Equals(Entity.StartLatitudeMinutes, value))
                    {
                        Entity.StartLatitudeMinutes = value;
                        AddConditionalIsDirty();
                        OnStartLatitudeMinutesChanged();
                    }
                    RaisePropertyChanged(() => StartLatitudeMinutes);
                }
            }
        }

        public int? StartLongitudeDegrees
        {
            get
            {
                return this.Entity?.StartLongitudeDegrees;
            }
            set
            {
                if (Entity != null)
                {
                    OnStartLongitudeDegreesChanging(ref value);
                    if (!object.Equals(Entity.StartLongitudeDegrees, value))
                    {
                        Entity.StartLongitudeDegrees = value;
                        AddConditionalIsDirty();
                        OnStartLongitudeDegreesChanged();
                    }
                    RaisePropertyChanged(() => StartLongitudeDegrees);
                }
            }
        }

        public string StartLongitudeDirection
        {
            get
            {
                return this.Entity?.StartLongitudeDirection;
            }
            set
            {
                if (Entity != null)
                {
                    OnStartLongitudeDirectionChanging(ref value);
                    if (!object.Equals(Entity.StartLongitudeDirection, value))
                    {
                        Entity.StartLongitudeDirection = value;
                        AddConditionalIsDirty();
                        OnStartLongitudeDirectionChanged();
                    }
                    RaisePropertyChanged(() => StartLongitudeDirection);
                }
            }
        }

        public int? StartLongitudeMinutes
        {
            get
            {
                return this.Entity?.StartLongitudeMinutes;
            }
            set
            {
                if (Entity != null)
                {
                    OnStartLongitudeMinutesChanging(ref value);
                    if (!object.Equals(Entity.StartLongitudeMinutes, value))
                    {
                        Entity.StartLongitudeMinutes = value;
                        AddConditionalIsDirty();
                        OnStartLongitudeMinutesChanged();
                    }
                    RaisePropertyChanged(() => StartLongitudeMinutes);
                }
            }
        }

        /// <summary>
        /// Like EndTime, a change here copies its hour and minute into the separate start fields
        /// through OnStartTimeChanged.
        /// </summary>
        public DateTime? StartTime
        {
            get
            {
                return this.Entity?.StartTime;
            }
            set
            {
                if (Entity != null)
                {
                    OnStartTimeChanging(ref value);
                    if (!object.Equals(Entity.StartTime, value))
                    {
                        Entity.StartTime = value;
                        AddConditionalIsDirty();
                        OnStartTimeChanged();
                    }
                    RaisePropertyChanged(() => StartTime);
                }
            }
        }

        public string SwellDirectionId
        {
            get
            {
                return this.Entity?.SwellDirectionId;
            }
            set
            {
                if (Entity != null)
                {
                    OnSwellDirectionIdChanging(ref value);
                    if (!object.Equals(Entity.SwellDirectionId, value))
                    {
                        Entity.SwellDirectionId = value;
                        AddConditionalIsDirty();
                        OnSwellDirectionIdChanged();
                    }
                    RaisePropertyChanged(() => SwellDirectionId);
                }
            }
        }

        public string SwellHeightId
        {
            get
            {
                return this.Entity?.SwellHeightId;
            }
            set
            {
                if (Entity != null)
                {
                    OnSwellHeightIdChanging(ref value);
                    if (!object.Equals(Entity.SwellHeightId, value))
                    {
                        Entity.SwellHeightId = value;
                        AddConditionalIsDirty();
                        OnSwellHeightIdChanged();
                    }
                    RaisePropertyChanged(() => SwellHeightId);
                }
            }
        }

        public string SwellLengthId
        {
            get
            {
                return this.Entity?.SwellLengthId;
            }
            set
            {
                if (Entity != null)
                {
                    OnSwellLengthIdChanging(ref value);
                    if (!object.Equals(Entity.SwellLengthId, value))
                    {
                        Entity.SwellLengthId = value;
                        AddConditionalIsDirty();
                        OnSwellLengthIdChanged();
                    }
                    RaisePropertyChanged(() => SwellLengthId);
                }
            }
        }

        /// <summary>
        /// CalculateTrueWindDirection writes this property, setting it to a whole number when its
        /// four inputs are all positive and to null otherwise.
        /// </summary>
        public decimal? TrueWindDirection
        {
            get
            {
                return this.Entity?.TrueWindDirection;
            }
            set
            {
                if (Entity != null)
                {
                    OnTrueWindDirectionChanging(ref value);
                    if (!object.Equals(Entity.TrueWindDirection, value))
                    {
                        Entity.TrueWindDirection = value;
                        AddConditionalIsDirty();
                        OnTrueWindDirectionChanged();
                    }
                    RaisePropertyChanged(() => TrueWindDirection);
                }
            }
        }

        /// <summary>
        /// CalculateTrueWindDirection reads the value stored here, so the direction is only as
        /// current as this speed.
        /// </summary>
        public decimal? TrueWindSpeed
        {
            get
            {
                return this.Entity?.TrueWindSpeed;
            }
            set
            {
                if (Entity != null)
                {
                    OnTrueWindSpeedChanging(ref value);
                    if (!object.Equals(Entity.TrueWindSpeed, value))
                    {
                        Entity.TrueWindSpeed = value;
                        AddConditionalIsDirty();
                        OnTrueWindSpeedChanged();
                    }
                    RaisePropertyChanged(() => TrueWindSpeed);
                }
            }
        }

        public string UnderwaterCurrentId
        {
            get
            {
                return this.Entity?.UnderwaterCurrentId;
            }
            set
            {
                if (Entity != null)
                {
                    OnUnderwaterCurrentIdChanging(ref value);
                    if (!object.Equals(Entity.UnderwaterCurrentId, value))
                    {
                        Entity.UnderwaterCurrentId = value;
                        AddConditionalIsDirty();
                        OnUnderwaterCurrentIdChanged();
                    }
                    RaisePropertyChanged(() => UnderwaterCurrentId);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return this.Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string WaveId
        {
            get
            {
                return this.Entity?.WaveId;
            }
            set
            {
                if (Entity != null)
                {
                    OnWaveIdChanging(ref value);
                    if (!object.Equals(Entity.WaveId, value))
                    {
                        Entity.WaveId = value;
                        AddConditionalIsDirty();
                        OnWaveIdChanged();
                    }
                    RaisePropertyChanged(() => WaveId);
                }
            }
        }

        /// <summary>
        /// A wind direction of 0 or less makes CalculateTrueWindDirection clear the true wind
        /// direction, even though the monthly rules accept 0.
        /// </summary>
        public decimal? WindDirection
        {
            get
            {
                return this.Entity?.WindDirection;
            }
            set
            {
                if (Entity != null)
                {
                    OnWindDirectionChanging(ref value);
                    if (!object.Equals(Entity.WindDirection, value))
                    {
                        Entity.WindDirection = value;
                        AddConditionalIsDirty();
                        OnWindDirectionChanged();
                    }
                    RaisePropertyChanged(() => WindDirection);
                }
            }
        }

        public string WindForceId
        {
            get
            {
                return this.Entity?.WindForceId;
            }
            set
            {
                if (Entity != null)
                {
                    OnWindForceIdChanging(ref value);
                    if (!object.Equals(Entity.WindForceId, value))
                    {
                        Entity.WindForceId = value;
                        AddConditionalIsDirty();
                        OnWindForceIdChanged();
                    }
                    RaisePropertyChanged(() => WindForceId);
                }
            }
        }

        /// <summary>
        /// CalculateTrueWindDirection needs a wind speed above 0, and the monthly rules reject 0
        /// and negative values.
        /// </summary>
        public decimal? WindSpeed
        {
            get
            {
                return this.Entity?.WindSpeed;
            }
            set
            {
                if (Entity != null)
                {
                    OnWindSpeedChanging(ref value);
                    if (!object.Equals(Entity.WindSpeed, value))
                    {
                        Entity.WindSpeed = value;
                        AddConditionalIsDirty();
                        OnWindSpeedChanged();
                    }
                    RaisePropertyChanged(() => WindSpeed);
                }
            }
        }

        public string Comments
        {
            get
            {
                return this.Entity?.Comments;
            }
            set
            {
                if (Entity != null)
                {
                    OnCommentsChanging(ref value);
                    if (!object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                        OnCommentsChanged();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        /// <summary>
        /// The getter falls back to false when there is no entity. ExecuteSave sets this from
        /// _isMainGenerator before each save.
        /// </summary>
        public bool IsGenerator
        {
            get
            {
                return this.Entity?.IsGenerator ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsGeneratorChanging(ref value);
                    // Unlike the nullable properties, this compares two plain bools, so false and
                    // an entity value of false count as equal and do not mark the record dirty.
                    if (!object.Equals(Entity.IsGenerator, value))
                    {
                        Entity.IsGenerator = value;
                        AddConditionalIsDirty();
                        OnIsGeneratorChanged();
                    }
                    RaisePropertyChanged(() => IsGenerator);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// This constructor wraps an existing entity. The other one creates a new
        /// VesselPerformance, runs OnCreated, and passes true as the third base argument.
        /// </summary>
        public VesselPerformanceViewModel(VesselPerformance entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This path does not call OnCreated, so an entity passed in keeps its own values.
            // OnInitialised then decides from its PerformanceId whether to load times from it.
            OnInitialised();
        }

        /// <summary>
        /// Change marking starts on by default when a caller gives no preference.
        /// </summary>
        public VesselPerformanceViewModel(VesselPerformance entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// A new record built with this overload also has change marking on from the start.
        /// </summary>
        public VesselPerformanceViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A fresh VesselPerformance is created here, so the wrapper always owns an entity and the
        /// property setters never skip their writes.
        /// </summary>
        public VesselPerformanceViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselPerformance(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so values it places on the new entity are
            // already there when OnInitialised checks PerformanceId.
            OnCreated();
            // For a new entity whose PerformanceId is still null, OnInitialised takes the branch
            // that sets the trial date to today.
            OnInitialised();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This method is not called from any of the change handlers in this class.
        /// </summary>
        private void CalculateTrueWindSpeed()
        {
            // Blank wind speed, wind direction or speed over ground count as 0 here. The result is
            // rounded to 2 decimal places before it is stored.
            this.TrueWindSpeed =
                          Math.Round(Convert.ToDecimal(StaticMethods.Calculate_TrueWindSpeed
                                (Convert.ToDouble(this.WindSpeed ?? 0.00M),
                                 Convert.ToDouble(this.WindDirection ?? 0.00M),
                                 Convert.ToDouble(this.SpeedOverGround ?? 0.00M)
                             ))
                         , 2);


        }

        /// <summary>
        /// True wind direction depends on four inputs, and it is recomputed only from
        /// OnSpeedOverGroundChanged in this class. Later edits to wind speed or direction alone
        /// leave it unchanged until speed over ground changes again.
        /// </summary>
        private void CalculateTrueWindDirection()
        {
            // True wind direction is computed only when speed over ground, wind speed, wind
            // direction and true wind speed are all above zero. A null value fails the comparison,
            // so any blank input clears the result. A wind direction of exactly 0 also clears it.
            if (this.SpeedOverGround > 0 && this.WindSpeed > 0 && this.WindDirection > 0 && this.TrueWindSpeed > 0)
            {
                // The zero start value is what gets stored when the parse below fails.
                decimal trueWindDir = 0;

                // The double result is turned into a string and parsed back. If the parse fails,
                // trueWindDir is left at 0, so this stores 0 rather than null.
                decimal.TryParse(Convert.ToString(StaticMethods.Calculate_TrueWindDirection(Convert.ToDouble(this.SpeedOverGround ?? 0.00M), Convert.ToDouble(this.WindSpeed ?? 0.00M), Convert.ToDouble(WindDirection ?? 0.00M), Convert.ToDouble(TrueWindSpeed ?? 0.00M))), out trueWindDir);

                // The direction is stored in whole units, so for example 123.6 becomes 124.
                // decimal.Round uses banker's rounding, so 122.5 becomes 122.
                this.TrueWindDirection = decimal.Round(trueWindDir, 0);
            }
            else
            {
                // Clearing goes through the setter, so it marks the record dirty only when a value
                // was previously stored.
                this.TrueWindDirection = null;
            }
        }

        /// <summary>
        /// Each start and end position handler and each of the four time field setters calls this
        /// method. It rebuilds the signed coordinates and the measuring period, updates speed over
        /// ground when it can, and always broadcasts the period.
        /// </summary>
        private void CalculateSpeedOverGround()
        {
            // Each coordinate is rebuilt from its degrees and minutes on every call, so the sign
            // flips below are applied only once. A blank degree or minute part counts as 0.
            this._startLatitude = StaticMethods.CoordinatesInDecimalDegrees(this.StartLatitudeDegrees ?? 0, this.StartLatitudeMinutes ?? 0);
            // End latitude is rebuilt in the same way as the start, so both sides start positive
            // before the direction signs are applied.
            this._endLatitude = StaticMethods.CoordinatesInDecimalDegrees(this.EndLatitudeDegrees ?? 0, this.EndLatitudeMinutes ?? 0);

            // Longitudes are converted with the same helper as latitudes, with degrees and minutes
            // combined into decimal degrees.
            this._startLongitude = StaticMethods.CoordinatesInDecimalDegrees(this.StartLongitudeDegrees ?? 0, this.StartLongitudeMinutes ?? 0);
            this._endLongitude = StaticMethods.CoordinatesInDecimalDegrees(this.EndLongitudeDegrees ?? 0, this.EndLongitudeMinutes ?? 0);

            // Only an exact "S" makes a latitude negative and only an exact "W" makes a longitude
            // negative. A blank direction, or any other text such as lower-case "s", leaves the
            // value positive, as north or east.
            if (!string.IsNullOrWhiteSpace(this.StartLatitudeDirection))
            {
                // string.Equals here is an ordinal, case-sensitive match, so " S" or "s" is not
                // treated as south.
                if (this.StartLatitudeDirection.Equals("S"))
                {
                    this._startLatitude *= -1;
                }
            }

            if (!string.IsNullOrWhiteSpace(this.StartLongitudeDirection))
            {
                if (this.StartLongitudeDirection.Equals("W"))
                {
                    this._startLongitude *= -1;
                }
            }

            if (!string.IsNullOrWhiteSpace(this.EndLatitudeDirection))
            {
                if (this.EndLatitudeDirection.Equals("S"))
                {
                    this._endLatitude *= -1;
                }
            }

            if (!string.IsNullOrWhiteSpace(this.EndLongitudeDirection))
            {
                if (this.EndLongitudeDirection.Equals("W"))
                {
                    this._endLongitude *= -1;
                }
            }



            // Missing hours or minutes count as 0 here. The result is cast to double because the
            // period is both compared with 0 and passed on to linked screens.
            this._measuringPeriod = StaticMethods.Calculate_MeasuringPeriod(this.StartTimeHours ?? 0, this.StartTimeMinutes ?? 0, this.EndTimeHours ?? 0, this.EndTimeMinutes ?? 0);
            // The distance is computed even when parts are blank, because the else-if branch below
            // compares it with 0 to decide whether to clear the speed.
            double knots = (double)StaticMethods.CoordinateDistanceInKnots(_startLatitude, _startLongitude, _endLatitude, _endLongitude);
            // Speed over ground is written only when every position and time part has been entered
            // and the period is positive. When a part is blank but the distance and period are
            // both positive, neither branch runs and the last computed speed stays in place.
            // Missing parts are treated as 0 above, so a half-entered position would otherwise
            // give a speed to or from 0°.
            if (this._measuringPeriod > 0 && this.StartLatitudeDegrees != null && this.StartLatitudeMinutes != null && this.EndLatitudeDegrees != null && this.EndLatitudeMinutes != null && this.StartLongitudeDegrees != null && this.StartLongitudeMinutes != null && this.EndLongitudeDegrees != null && this.EndLongitudeMinutes != null && this.StartTimeHours != null && this.StartTimeMinutes != null && this.EndTimeHours != null && this.EndTimeMinutes != null)
            {
                // The speed is rounded to 2 decimal places before it is stored, and setting it
                // runs OnSpeedOverGroundChanged only when the rounded value differs from the
                // stored one.
                this.SpeedOverGround = Math.Round(StaticMethods.Calculate_SpeedOverGround((decimal)knots, (decimal)this._measuringPeriod), 2);
            }
            else if (knots <= 0 || this._measuringPeriod <= 0)
            {
                // A zero or negative distance or period clears any earlier speed. This covers an
                // unchanged position, where start and end are the same point.
                this.SpeedOverGround = null;
            }

            // Linked screens receive the measuring period on every recalculation, even when speed
            // over ground was not updated. They also receive it when the period is 0.
            RefeshEngineDetailsMeasuringPeriod();
        }

        /// <summary>
        /// The message is a dictionary under the "CalculateEngineDistance" token, so only listeners
        /// registered for that token and dictionary type receive it.
        /// </summary>
        private void RefeshEngineDetailsCalculateEngineDistance()
        {
            // A listener recalculates engine distance from the propeller pitch. A blank pitch is
            // sent as 0. This method is not called from any change handler in this class.
            Dictionary<string, object> engineDetailsMessage = new Dictionary<string, object>();
            // The pitch is boxed as a decimal, so listeners must cast the "PropellerPitch" entry
            // to decimal.
            engineDetailsMessage.Add("PropellerPitch", this.PropellerPitch ?? 0.00M);

            // Messenger.Default is shared across the application, so every registered listener for
            // this token reacts, not only the one on this screen.
            Messenger.Default.Send(engineDetailsMessage, "CalculateEngineDistance");
        }

        /// <summary>
        /// Sends the current measuring period to listeners, typically screens that show engine
        /// details. CalculateSpeedOverGround calls it at its end, after _measuringPeriod has been
        /// updated.
        /// </summary>
        private void RefeshEngineDetailsMeasuringPeriod()
        {
            // A new dictionary is built on each call, so listeners never see a message that later
            // changes under them.
            Dictionary<string, object> engineDetailsMessage = new Dictionary<string, object>();

            // The period is sent as a double, so listeners that read "MeasuringPeriod" must cast
            // to double.
            engineDetailsMessage.Add("MeasuringPeriod", _measuringPeriod);

            // The period goes out under the "RefreshMeasuringPeriod" token as a dictionary with a
            // single "MeasuringPeriod" entry.
            Messenger.Default.Send(engineDetailsMessage, "RefreshMeasuringPeriod");
        }

        /// <summary>
        /// This flag is set only by CreateMainGeneratorMonthlyValidations and is never reset. It
        /// controls the trial date broadcast in the setter and the IsGenerator value written on
        /// save.
        /// </summary>
        private bool _isMainGenerator = false;

        /// <summary>
        /// After this call, the trial date is also broadcast on every change. IsGenerator is saved
        /// as true.
        /// </summary>
        public void CreateMainGeneratorMonthlyValidations()
        {
            // The flag is set before the rule is added, so a trial date change made right after
            // this call is already broadcast.
            _isMainGenerator = true;

            // Only the trial date is checked for main generator records. The position, draft and
            // wind rules come only from CreateMonthlyValidations.
            this.AddPropertyValidation(() => this.PerformanceTrialDate, () =>
            {
                // An empty result means the rule passes, and any text is shown as the error.
                string result = string.Empty;

                // The check compares dates only, so any time later today is still accepted.
                if (this.PerformanceTrialDate == null) { result = $"Trial date cannot be blank."; }
                else if (this.PerformanceTrialDate.Value.Date > DateTime.Now.Date) { result = $"Trial date cannot be greater than today's date."; }

                // For example, tomorrow's date gives the "greater than today's date" message,
                // while today at 23:59 passes.
                return result;
            });
        }

        /// <summary>
        /// Registers the required-field and range rules for a monthly performance record. Each rule
        /// is attached to one property name and reads the current property values when it runs.
        /// </summary>
        public void CreateMonthlyValidations()
        {
            // Degree and minute parts are checked only for presence, so out-of-range values such
            // as 95 degrees or 75 minutes pass here.
            this.AddPropertyValidation(() => this.StartLatitudeDegrees, () => this.StartLatitudeDegrees == null ? $"Start latitude degrees cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => this.StartLatitudeMinutes, () => this.StartLatitudeMinutes == null ? $"Start latitude minutes cannot be blank." : string.Empty);
            // Direction rules treat whitespace-only text as blank, while CalculateSpeedOverGround
            // treats any text other than "S" or "W" as north or east.
            this.AddPropertyValidation(() => this.StartLatitudeDirection, () => string.IsNullOrWhiteSpace(this.StartLatitudeDirection) ? $"Start latitude direction cannot be blank." : string.Empty);

            // The end latitude rules mirror the start ones, so all four position groups need
            // degrees, minutes and a direction.
            this.AddPropertyValidation(() => this.EndLatitudeDegrees, () => this.EndLatitudeDegrees == null ? $"End latitude degree cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => this.EndLatitudeMinutes, () => this.EndLatitudeMinutes == null ? $"End latitude minutes cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => this.EndLatitudeDirection, () => string.IsNullOrWhiteSpace(this.EndLatitudeDirection) ? $"End latitude direction cannot be blank." : string.Empty);

            // The start longitude rules follow the same pattern, so a blank part here also keeps
            // speed over ground from being computed.
            this.AddPropertyValidation(() => this.StartLongitudeDegrees, () => this.StartLongitudeDegrees == null ? $"Start longitude degrees cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => this.StartLongitudeMinutes, () => this.StartLongitudeMinutes == null ? $"Start longitude minutes cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => this.StartLongitudeDirection, () => string.IsNullOrWhiteSpace(this.StartLongitudeDirection) ? $"Start longitude direction cannot be blank." : string.Empty);

            // The end longitude rules complete the four position groups, and each group needs all
            // three parts filled in.
            this.AddPropertyValidation(() => this.EndLongitudeDegrees, () => this.EndLongitudeDegrees == null ? $"End longitude degrees cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => this.EndLongitudeMinutes, () => this.EndLongitudeMinutes == null ? $"End longitude minutes cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => this.EndLongitudeDirection, () => string.IsNullOrWhiteSpace(this.EndLongitudeDirection) ? $"End longitude direction cannot be blank." : string.Empty);

            // The order check runs only when both times are set. A comparison with a null EndTime
            // is false in C#, so a blank end time gives no order error here.
            this.AddPropertyValidation(() => this.StartTime, () => this.StartTime != null ? (this.StartTime > this.EndTime ? $"Start time cannot be greater than end time." : string.Empty) : $"{"Start Time"} cannot be blank.");
            // With start 10:00 and end 09:00, both StartTime and EndTime show an error, so the
            // user sees the conflict on both fields.
            this.AddPropertyValidation(() => this.EndTime, () => this.EndTime != null ? (this.StartTime > this.EndTime ? $"End time cannot be less than start time." : string.Empty) : $"{"End Time"} cannot be blank.");

            // Drafts must be greater than 0 and at most 999999999.99. Mid draft may be blank,
            // because it has only the upper bound.
            this.AddPropertyValidation(() => this.ForwardDraft, () => this.ForwardDraft == null ? $"Forward draft cannot be blank." : this.ForwardDraft <= 0.00M ? $"Forward draft should be greater than zero." : this.ForwardDraft > 999999999.99M ? $"Value exceeds {999999999.99M}." : string.Empty);
            this.AddPropertyValidation(() => this.AfterShiftDraft, () => this.AfterShiftDraft == null ? $"After draft cannot be blank." : this.AfterShiftDraft <= 0.00M ? $"After draft should be greater than zero." : this.AfterShiftDraft > 999999999.99M ? $"Value exceeds {999999999.99M}." : string.Empty);
            // A null mid draft fails the greater-than comparison, so a blank mid draft returns no
            // error.
            this.AddPropertyValidation(() => this.MidShiftDraft, () => this.MidShiftDraft > 999999999.99M ? $"Value exceeds {999999999.99M}." : string.Empty);

            // Heading needs only to be present, and there is no range check from 0 to 360.
            this.AddPropertyValidation(() => this.ShipHeading, () => this.ShipHeading == null ? $"Ship heading cannot be blank." : string.Empty);
            // Wind direction needs only to be present, so 0 or negative values pass this rule.
            this.AddPropertyValidation(() => this.WindDirection, () => this.WindDirection == null ? $"Wind direction cannot be blank." : string.Empty);
            // Wind speed must be positive. Wind direction has no range check, but a value of 0
            // stops true wind direction from being computed.
            this.AddPropertyValidation(() => this.WindSpeed, () => this.WindSpeed == null ? $"Wind speed cannot be blank." : this.WindSpeed <= 0.00M ? $"Wind speed should be greater than zero." : this.WindSpeed > 999999999.99M ? $"Value exceeds {999999999.99M}." : string.Empty);
            // TrueWindSpeed may be blank, and only the upper bound is checked.
            this.AddPropertyValidation(() => this.TrueWindSpeed, () => this.TrueWindSpeed > 999999999.99M ? $"Value exceeds {999999999.99M}." : string.Empty);
            // The swell direction id is required, while the swell height and length ids have no
            // rule.
            this.AddPropertyValidation(() => this.SwellDirectionId, () => string.IsNullOrWhiteSpace(this.SwellDirectionId) ? $"Swell direction cannot be blank." : string.Empty);
            // This rule has the same checks as the one in CreateMainGeneratorMonthlyValidations,
            // so a screen that calls both registers two identical rules for the trial date.
            this.AddPropertyValidation(() => this.PerformanceTrialDate, () =>
            {
                string result = string.Empty;
                if (this.PerformanceTrialDate == null) { result = $"Trial date cannot be blank."; }
                else if (this.PerformanceTrialDate.Value.Date > DateTime.Now.Date) { result = $"Trial date cannot be greater than today's date."; }

                return result;
            });

            // Checks run in order: blank, then zero or negative, then the upper limit. For
            // example, -5 reports "greater than zero" and never reaches the limit test.
            this.AddPropertyValidation(() => this.Displacement, () => this.Displacement == null ? $"Displacement cannot be blank." : this.Displacement <= 0.00M ? $"Displacement should be greater than zero." : this.Displacement > 999999999.99M ? $"Value exceeds {999999999.99M}." : string.Empty);

            // The message has no trailing full stop, unlike the other messages in this method.
            this.AddPropertyValidation(() => this.CargoDetailId, () => string.IsNullOrWhiteSpace(this.CargoDetailId) ? $"Cargo detail cannot be blank" : string.Empty);
            // For example, 0.00 gives the "greater than zero" message and 1000000000 gives "Value
            // exceeds 999999999.99.".
            this.AddPropertyValidation(() => this.SpeedOverWater, () => this.SpeedOverWater == null ? $"Speed over water cannot be blank." : this.SpeedOverWater <= 0.00M ? $"Speed over water should be greater than zero." : this.SpeedOverWater > 999999999.99M ? $"Value exceeds {999999999.99M}." : string.Empty);
        }

        /// <summary>
        /// Both checks fire only when the start and end hours are equal and all four fields are
        /// set. Within that hour the start minute must be strictly earlier. A later hour with fewer
        /// minutes passes.
        /// </summary>
        private string ValidateStartTimeMinutes()
        {
            // For example, start 10:30 and end 10:15 give an error, while start 10:30 and end
            // 11:15 pass because the hours differ.
            string result = string.Empty;

            // Equal hours alone do not trigger the check, and both hours must also be non-null.
            if (this.StartTimeHours == this.EndTimeHours && this.StartTimeHours != null && this.EndTimeHours != null)
            {
                if (this.StartTimeMinutes != null && this.EndTimeMinutes != null && this.StartTimeMinutes >= this.EndTimeMinutes) { result = "Start time minutes cannot be greater than or equal to end time minutes."; }
            }

            return result;
        }

        /// <summary>
        /// This applies the same rule as ValidateStartTimeMinutes but returns the message worded
        /// from the end time's side.
        /// </summary>
        private string ValidateEndTimeMinutes()
        {
            // For example, start 10:20 and end 10:20 give this message, because equal minutes
            // within the same hour fail.
            string result = string.Empty;

            // The hour check is repeated here so that this method works on its own.
            if (this.StartTimeHours == this.EndTimeHours && this.StartTimeHours != null && this.EndTimeHours != null)
            {
                if (this.StartTimeMinutes != null && this.EndTimeMinutes != null && this.StartTimeMinutes >= this.EndTimeMinutes) { result = "End time minutes cannot be less than or equal to start time minutes."; }
            }

            return result;
        }

        /// <summary>
        /// Both drafts are needed, and the result is rounded to 1 decimal place. This method is not
        /// called from any change handler in this class.
        /// </summary>
        private void CalculateMidShiftDraft()
        {
            // Both drafts must be present. With one missing, any earlier mid draft is cleared
            // rather than kept.
            if (this.ForwardDraft != null && this.AfterShiftDraft != null)
            {
                // Math.Round on decimal rounds half to even by default, so a raw 5.25 is stored as
                // 5.2 and 5.35 as 5.4.
                this.MidShiftDraft = Math.Round(StaticMethods.Calculate_MidDraft(this.ForwardDraft.GetValueOrDefault(), this.AfterShiftDraft.GetValueOrDefault()), 1);
            }
            else
            {
                this.MidShiftDraft = null;
            }
        }

        /// <summary>
        /// This builds "HH:mm - HH:mm", for example start 9:05 and end 14:30 gives "09:05 - 14:30".
        /// The start part is shown when either start field is set, with a missing one shown as 00.
        /// The end part depends on EndTime itself rather than on the end fields.
        /// </summary>
        private string GetDuration()
        {
            // Returns "HH:mm - HH:mm" text for the Duration binding. The start and end halves are
            // built separately, and each half falls back to "00:00" on its own.
            string result = "";

            // Either start field is enough to show real start text, for example hours 9 with blank
            // minutes gives "09:00".
            if (this.StartTimeHours != null || this.StartTimeMinutes != null)
            {
                int startTimeHours = this.StartTimeHours.GetValueOrDefault();
                int startTimeMinutes = this.StartTimeMinutes.GetValueOrDefault();

                // Padding adds a zero only below 10, so a value of 100 shows as three digits and a
                // negative value is shown as it is.
                result = (startTimeHours < 10 ? "0" + startTimeHours.ToString() : startTimeHours.ToString()) + ":" + (startTimeMinutes < 10 ? "0" + startTimeMinutes.ToString() : startTimeMinutes.ToString());
            }
            else
            {
                // With both start fields blank the start half is the literal "00:00".
                result += "00:00";
            }

            // The end half shows the fields only when EndTime is set. Hours typed directly with no
            // EndTime still show "00:00".
            if (this.EndTime != null)
            {
                // OnEndTimeChanged keeps these fields in step with EndTime, so they normally match
                // the picked time.
                int endTimeHours = this.EndTimeHours.GetValueOrDefault();
                int endTimeMinutes = this.EndTimeMinutes.GetValueOrDefault();

                result += " - " + (endTimeHours < 10 ? "0" + endTimeHours.ToString() : endTimeHours.ToString()) + ":" + (endTimeMinutes < 10 ? "0" + endTimeMinutes.ToString() : endTimeMinutes.ToString());
            }
            else
            {
                // Without EndTime the text always ends in " - 00:00", so a blank end looks like
                // midnight.
                result += " - 00:00";
            }

            return result;
        }

        /// <summary>
        /// Minutes are whole numbers, so ".00'" is fixed text, for example "12°, 30.00' N / 45°,
        /// 15.00' E". Blank degrees or minutes show as 0, and a blank direction leaves an empty
        /// gap.
        /// </summary>
        private string GetStartDirection()
        {
            // Degrees, minutes and directions are read through the entity-backed properties, so
            // the text is empty of values when no entity is wrapped, showing 0s and blank
            // directions.
            return this.StartLatitudeDegrees.GetValueOrDefault().ToString() + "°" + ", " + this.StartLatitudeMinutes.GetValueOrDefault().ToString() + ".00'" + " " + this.StartLatitudeDirection + " / " + this.StartLongitudeDegrees.GetValueOrDefault().ToString() + "°" + ", " + this.StartLongitudeMinutes.GetValueOrDefault().ToString() + ".00'" + " " + this.StartLongitudeDirection;
        }

        /// <summary>
        /// Builds the end position text in the same format as GetStartDirection, for example "3°,
        /// 7.00' S / 101°, 45.00' W".
        /// </summary>
        private string GetEndDirection()
        {
            return this.EndLatitudeDegrees.GetValueOrDefault().ToString() + "°" + ", " + this.EndLatitudeMinutes.GetValueOrDefault().ToString() + ".00'" + " " + this.EndLatitudeDirection + " / " + this.EndLongitudeDegrees.GetValueOrDefault().ToString() + "°" + ", " + this.EndLongitudeMinutes.GetValueOrDefault().ToString() + ".00'" + " " + this.EndLongitudeDirection;
        }

        #endregion

        /// <summary>
        /// The save always marks the record as not deleted. Its PerformanceDate is the trial date
        /// with the time removed. PerformanceTrialDate.Value throws when the date is blank, so the
        /// trial date validation must pass first.
        /// </summary>
        protected override async Task<UpdateResponse<VesselPerformance>> ExecuteSave(VesselPerformance entity, CancellationToken token)
        {
            // The flag is set on the entity passed in rather than through the Deleted setter, so
            // no dirty marking or change notice comes from it.
            entity.Deleted = false;
            // For example, a trial date of 14:30 on some day is saved as midnight of that same
            // day.
            entity.PerformanceDate = PerformanceTrialDate.Value.Date;

            // IsGenerator goes through its setter and so may mark the view model dirty again. This
            // matters only before the call returns, because a successful save clears the dirty
            // state below.
            this.IsGenerator = _isMainGenerator;
            // The token is passed straight through, so a cancelled save ends here and the code
            // below does not run.
            var response = await this.VMService.DataService.SSMarineVesselPerformanceAPI.SaveVesselPerformance(entity, token);
            // Only a response with a Result copies back the server's PerformanceId and clears the
            // dirty state. A failed or empty response leaves the edits marked as unsaved.
            if (response != null && response.Result != null)
            {
                // The id is written to the wrapped entity rather than through the PerformanceId
                // setter, so no change notice is raised for it.
                this.Entity.PerformanceId = response.Result.PerformanceId;
                ClearIsDirty();
            }

            // The response is returned as received, including a null or a response without a
            // Result, and the caller decides how to report it.
            return response;
        }

        #region Member Variables
        /// <summary>
        /// Backing field for the trial date that the view model keeps apart from the entity.
        /// OnInitialised fills it directly so that loading does not run the setter.
        /// </summary>
        private DateTime? _performanceTrialDate;

        /// <summary>
        /// The four time fields hold hours and minutes separately from StartTime and EndTime, and
        /// they are the only inputs to the measuring period.
        /// </summary>
        private int? _startTimeHours;

        private int? _startTimeMinutes;

        private int? _endTimeHours;

        private int? _endTimeMinutes;

        /// <summary>
        /// Holds the last Duration text that was read. Nothing in this class reads the field back.
        /// </summary>
        private string _duration;

        /// <summary>
        /// Holds the last StartDirection text that was read, and like _duration it is overwritten
        /// on each get.
        /// </summary>
        private string _startDirection;

        private string _endDirection;
        #endregion

        #region Methods
        /// <summary>
        /// A record that already has a PerformanceId takes its hour and minute fields and its trial
        /// date from the stored entity. These are written to the backing fields, so no
        /// recalculation or dirty marking happens while the screen loads. A new record starts with
        /// today's date at midnight.
        /// </summary>
        private void OnInitialised()
        {
            // The check is a null test only, so a saved record is recognised by having any
            // PerformanceId at all.
            if (this.Entity != null && this.Entity.PerformanceId != null)
            {
                // A saved record without a StartTime gets 0 rather than null here, so it counts as
                // entered for the speed check.
                this._startTimeHours = StartTime != null ? StartTime.Value.Hour : 0;
                this._startTimeMinutes = StartTime != null ? StartTime.Value.Minute : 0;
                this._endTimeHours = EndTime != null ? EndTime.Value.Hour : 0;
                // End minutes load from EndTime the same way, so a saved 14:05 end time fills 14
                // and 5.
                this._endTimeMinutes = EndTime != null ? EndTime.Value.Minute : 0;
                // PerformanceDate may be null on a saved record. In that case the trial date
                // starts blank and fails its validation.
                this._performanceTrialDate = PerformanceDate;
            }
            else
            {
                // A new record's date is today at midnight. It is written to the backing field
                // only, so the entity's PerformanceDate stays unset until the user changes the
                // date or ExecuteSave fills it.
                var currentTime = DateTime.Now;
                // Building the date from year, month and day drops the current time, which matches
                // the date-only checks in the validations.
                _performanceTrialDate = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, 0, 0, 0);
            }

            // The trial date is always sent on load, even when the main-generator validations have
            // not been set up. The setter sends it only when _isMainGenerator is true.
            Messenger.Default.Send(PerformanceTrialDate, "MainGeneratorMonthlyPerformanceOverHulDetailToken");
        }

        /// <summary>
        /// Each position handler recomputes speed over ground first and raises the direction text
        /// afterwards. These run only when the value really changed, because the setters compare
        /// before calling them.
        /// </summary>
        private void OnEndLatitudeDegreesChanged()
        {
            // A recalculation here may set SpeedOverGround and, through its handler, recompute
            // true wind direction and send the slip and measuring period messages.
            CalculateSpeedOverGround();
            RaisePropertyChanged(() => this.EndDirection);
        }

        private void OnEndLatitudeDirectionChanged()
        {
            CalculateSpeedOverGround();
            RaisePropertyChanged(() => this.EndDirection);
        }

        private void OnEndLatitudeMinutesChanged()
        {
            CalculateSpeedOverGround();
            RaisePropertyChanged(() => this.EndDirection);
        }

        private void OnEndLongitudeDegreesChanged()
        {
            CalculateSpeedOverGround();
            RaisePropertyChanged(() => this.EndDirection);
        }

        private void OnEndLongitudeDirectionChanged()
        {
            CalculateSpeedOverGround();
            RaisePropertyChanged(() => this.EndDirection);
        }

        private void OnEndLongitudeMinutesChanged()
        {
            CalculateSpeedOverGround();
            RaisePropertyChanged(() => this.EndDirection);
        }

        /// <summary>
        /// Picking an end time copies its hour and minute into the separate fields. Their setters
        /// recompute speed over ground and Duration. A cleared time sets both fields to 0, not
        /// null, so the all-entered check in CalculateSpeedOverGround still passes.
        /// </summary>
        private void OnEndTimeChanged()
        {
            // Hours are set before minutes, so speed over ground is computed twice. For example,
            // going from 10:50 to 11:05 first computes with 11:50 and only then with 11:05, and
            // the interim result may send messages.
            this.EndTimeHours = EndTime != null ? EndTime.Value.Hour : 0;
            this.EndTimeMinutes = EndTime != null ? EndTime.Value.Minute : 0;
        }

        /// <summary>
        /// A new speed over ground first refreshes true wind direction, then asks any listener to
        /// recalculate slip. Setting SpeedOverGround to its current value skips both, because this
        /// handler runs only when the value changes.
        /// </summary>
        private void OnSpeedOverGroundChanged()
        {
            // True wind direction is recomputed before the slip message goes out, so a slip
            // listener that reads it sees the new value.
            CalculateTrueWindDirection();

            // The payload and the token are both "CalculateSlip", so a listener registered for
            // string messages on that token receives it.
            Messenger.Default.Send("CalculateSlip", "CalculateSlip");
        }

        /// <summary>
        /// The start handlers match the end handlers but refresh StartDirection, so the start
        /// position text stays current.
        /// </summary>
        private void OnStartLatitudeDegreesChanged()
        {
            CalculateSpeedOverGround();
            RaisePropertyChanged(() => this.StartDirection);
        }

        private void OnStartLatitudeDirectionChanged()
        {
            CalculateSpeedOverGround();
            RaisePropertyChanged(() => this.StartDirection);
        }

        private void OnStartLatitudeMinutesChanged()
        {
            CalculateSpeedOverGround();
            RaisePropertyChanged(() => this.StartDirection);
        }

        private void OnStartLongitudeDegreesChanged()
        {
            CalculateSpeedOverGround();
            RaisePropertyChanged(() => this.StartDirection);
        }

        private void OnStartLongitudeDirectionChanged()
        {
            CalculateSpeedOverGround();
            RaisePropertyChanged(() => this.StartDirection);
        }

        private void OnStartLongitudeMinutesChanged()
        {
            CalculateSpeedOverGround();
            RaisePropertyChanged(() => this.StartDirection);
        }

        /// <summary>
        /// This mirrors OnEndTimeChanged. Clearing StartTime stores 0:00 rather than blanking the
        /// hour and minute fields.
        /// </summary>
        private void OnStartTimeChanged()
        {
            // The same two-step update as OnEndTimeChanged applies, so the start hour is applied
            // with the old minute before the new minute arrives.
            this.StartTimeHours = StartTime != null ? StartTime.Value.Hour : 0;
            this.StartTimeMinutes = StartTime != null ? StartTime.Value.Minute : 0;
        }
        #endregion
        /// <summary>
        /// Each property setter calls its Changing hook with the value by reference before the
        /// comparison, and its Changed hook only after the entity has been updated. Handlers with a
        /// body in this class are ordinary private methods and do not appear in this list.
        /// </summary>
        partial void OnAfterShiftDraftChanging(ref decimal? value);
        partial void OnAfterShiftDraftChanged();
        partial void OnCargoDetailIdChanging(ref string value);
        partial void OnCargoDetailIdChanged();
        partial void OnDeletedChanging(ref bool? value);
        partial void OnDeletedChanged();
        partial void OnDisplacementChanging(ref decimal? value);
        partial void OnDisplacementChanged();
        partial void OnEndLatitudeDegreesChanging(ref int? value);
        partial void OnEndLatitudeDirectionChanging(ref string value);
        partial void OnEndLatitudeMinutesChanging(ref int? value);
        partial void OnEndLongitudeDegreesChanging(ref int? value);
        partial void OnEndLongitudeDirectionChanging(ref string value);
        partial void OnEndLongitudeMinutesChanging(ref int? value);
        partial void OnEndTimeChanging(ref DateTime? value);
        partial void OnForwardDraftChanging(ref decimal? value);
        partial void OnForwardDraftChanged();
        partial void OnMidShiftDraftChanging(ref decimal? value);
        partial void OnMidShiftDraftChanged();
        partial void OnPerformanceDateChanging(ref DateTime? value);
        partial void OnPerformanceDateChanged();
        partial void OnPerformanceIdChanging(ref string value);
        partial void OnPerformanceIdChanged();
        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
        partial void OnPropellerPitchChanging(ref decimal? value);
        partial void OnPropellerPitchChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnShipHeadingChanging(ref int? value);
        partial void OnShipHeadingChanged();
        partial void OnSlipChanging(ref decimal? value);
        partial void OnSlipChanged();
        partial void OnSpeedOverGroundChanging(ref decimal? value);
        partial void OnSpeedOverWaterChanging(ref decimal? value);
        partial void OnSpeedOverWaterChanged();
        partial void OnStartLatitudeDegreesChanging(ref int? value);
        partial void OnStartLatitudeDirectionChanging(ref string value);
        partial void OnStartLatitudeMinutesChanging(ref int? value);
        partial void OnStartLongitudeDegreesChanging(ref int? value);
        partial void OnStartLongitudeDirectionChanging(ref string value);
        partial void OnStartLongitudeMinutesChanging(ref int? value);
        partial void OnStartTimeChanging(ref DateTime? value);
        partial void OnSwellDirectionIdChanging(ref string value);
        partial void OnSwellDirectionIdChanged();
        partial void OnSwellHeightIdChanging(ref string value);
        partial void OnSwellHeightIdChanged();
        partial void OnSwellLengthIdChanging(ref string value);
        partial void OnSwellLengthIdChanged();
        partial void OnTrueWindDirectionChanging(ref decimal? value);
        partial void OnTrueWindDirectionChanged();
        partial void OnTrueWindSpeedChanging(ref decimal? value);
        partial void OnTrueWindSpeedChanged();
        partial void OnUnderwaterCurrentIdChanging(ref string value);
        partial void OnUnderwaterCurrentIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnWaveIdChanging(ref string value);
        partial void OnWaveIdChanged();
        partial void OnWindDirectionChanging(ref decimal? value);
        partial void OnWindDirectionChanged();
        partial void OnWindForceIdChanging(ref string value);
        partial void OnWindForceIdChanged();
        partial void OnWindSpeedChanging(ref decimal? value);
        partial void OnWindSpeedChanged();
        partial void OnCommentsChanging(ref string value);
        partial void OnCommentsChanged();
        /// <summary>
        /// The IsGenerator hook takes a non-nullable bool, which matches the property, while the
        /// other hooks take nullable values or strings.
        /// </summary>
        partial void OnIsGeneratorChanging(ref bool value);
        partial void OnIsGeneratorChanged();
    }
}
