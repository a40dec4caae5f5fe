/*
 * Wraps a MainEngineMonthlyPerformancePreview entity for data binding and deletion. Entity-backed
 * properties read through Entity. Their setters act only when Entity is non-null: they run a
 * Changing hook that may rewrite the value, and on a real change they store it, mark the wrapper
 * dirty and run a Changed hook, raising PropertyChanged in every case. StartDirection,
 * EndDirection and Duration are rebuilt as display text from those fields on each read.
 * VesselHeaderEntity, IsViewMode, VesselId and ParentId live on the view model itself, and
 * ExecuteDelete removes the record through the vessel performance API by its PerformanceId.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance
{
    using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
    using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Contracts;
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Linq.Expressions;
    
    
    public partial class MainEngineMonthlyPerformancePreviewViewModel : BaseEntityWrapper<MainEngineMonthlyPerformancePreview>
    {

        /// <summary>
        /// Backing field for VesselHeaderEntity. Like IsViewMode, VesselId and ParentId, it is kept
        /// on the view model, so writing it never touches Entity or calls AddConditionalIsDirty.
        /// </summary>
        VesselPreviewViewModel _vesselHeaderEntity;
        public VesselPreviewViewModel VesselHeaderEntity { get => _vesselHeaderEntity; set => Set(() => VesselHeaderEntity, ref _vesselHeaderEntity, value); }


        /// <summary>
        /// Rebuilt from the six start coordinate parts on every read. Those setters raise
        /// PropertyChanged only for their own names, so a binding to StartDirection refreshes only
        /// when something else raises it.
        /// </summary>
        public string StartDirection
        {
            get
            {
                return _startDirection = this.GetStartDirection();
            }
        }

        /// <summary>
        /// Built the same way as StartDirection but from the six end coordinate parts, with the
        /// same refresh behaviour.
        /// </summary>
        public string EndDirection
        {
            get
            {
                return _endDirection = this.GetEndDirection();
            }
        }

        /// <summary>
        /// Rebuilt from StartTime and EndTime on every read, using GetDuration.
        /// </summary>
        public string Duration
        {
            get
            {
                return _duration = this.GetDuration();
            }
        }

        /// <summary>
        /// These fields receive the text each getter returns; the getters always recompute it
        /// rather than reading these fields.
        /// </summary>
        string _startDirection;
        string _endDirection;
        string _duration;

        /// <summary>
        /// Held on the view model only, so switching it never marks the entity dirty.
        /// </summary>
        bool _isViewMode;
        public bool IsViewMode { get => _isViewMode; set => Set(() => IsViewMode, ref _isViewMode, value); }

        string _vesselId;
        public string VesselId { get => _vesselId; set => Set(() => VesselId, ref _vesselId, value); }

        /// <summary>
        /// Template for every entity-backed property in this class. With Entity null, the getter
        /// returns null and the setter does nothing, with no hook and no notification. Otherwise
        /// the Changing hook may replace the incoming value, and the change is written and flagged
        /// only if the result differs from the stored one.
        /// </summary>
        public string PerformanceId
        {
            get { return this.Entity?.PerformanceId; }
            set
            {
                if (this.Entity != null)
                {
                    // The hook takes the value by ref, so an implementation can normalise or
                    // replace it before the comparison. Without an implementing declaration, the
                    // compiler removes this call.
                    OnPerformanceIdChanging(ref value);
                    // object.Equals compares nullable values by content, and two nulls count as
                    // equal, so reassigning the current value skips the write, the dirty flag and
                    // the Changed hook.
                    if (!object.Equals(this.Entity.PerformanceId, value))
                    {
                        this.Entity.PerformanceId = value;
                        // Runs only on a real change, after the entity holds the new value and
                        // before OnPerformanceIdChanged.
                        this.AddConditionalIsDirty();
                        OnPerformanceIdChanged();
                    }
                    // Raised outside the equality check, so even an unchanged assignment notifies
                    // bindings, as long as Entity exists.
                    this.RaisePropertyChanged(() => PerformanceId);
                }
            }
        }
    
        /// <summary>
        /// Same guarded write pattern as PerformanceId. DateTime? equality here includes the time
        /// of day.
        /// </summary>
        public DateTime? PerformanceDate
        {
            get { return this.Entity?.PerformanceDate; }
            set
            {
                if (this.Entity != null)
                {
                    OnPerformanceDateChanging(ref value);
                    if (!object.Equals(this.Entity.PerformanceDate, value))
                    {
                        this.Entity.PerformanceDate = value;
                        this.AddConditionalIsDirty();
                        OnPerformanceDateChanged();
                    }
                    this.RaisePropertyChanged(() => PerformanceDate);
                }
            }
        }
    
        /// <summary>
        /// Kept as free text; with the same pattern, only an exact string difference counts as a
        /// change.
        /// </summary>
        public string SwellLength
        {
            get { return this.Entity?.SwellLength; }
            set
            {
                if (this.Entity != null)
                {
                    OnSwellLengthChanging(ref value);
                    if (!object.Equals(this.Entity.SwellLength, value))
                    {
                        this.Entity.SwellLength = value;
                        this.AddConditionalIsDirty();
                        OnSwellLengthChanged();
                    }
                    this.RaisePropertyChanged(() => SwellLength);
                }
            }
        }
    
        public string Waves
        {
            get { return this.Entity?.Waves; }
            set
            {
                if (this.Entity != null)
                {
                    OnWavesChanging(ref value);
                    if (!object.Equals(this.Entity.Waves, value))
                    {
                        this.Entity.Waves = value;
                        this.AddConditionalIsDirty();
                        OnWavesChanged();
                    }
                    this.RaisePropertyChanged(() => Waves);
                }
            }
        }
    
        /// <summary>
        /// Decimal equality ignores scale, so setting 12.50 when 12.5 is stored is treated as
        /// unchanged: no write, no dirty flag, but a notification is still raised.
        /// </summary>
        public decimal? SpeedOverGround
        {
            get { return this.Entity?.SpeedOverGround; }
            set
            {
                if (this.Entity != null)
                {
                    OnSpeedOverGroundChanging(ref value);
                    if (!object.Equals(this.Entity.SpeedOverGround, value))
                    {
                        this.Entity.SpeedOverGround = value;
                        this.AddConditionalIsDirty();
                        OnSpeedOverGroundChanged();
                    }
                    this.RaisePropertyChanged(() => SpeedOverGround);
                }
            }
        }
    
        /// <summary>
        /// The start position is stored as separate degree, minute and direction parts, which
        /// GetStartDirection joins for display.
        /// </summary>
        public int? StartLatitudeDegrees
        {
            get { return this.Entity?.StartLatitudeDegrees; }
            set
            {
                if (this.Entity != null)
                {
                    OnStartLatitudeDegreesChanging(ref value);
                    if (!object.Equals(this.Entity.StartLatitudeDegrees, value))
                    {
                        this.Entity.StartLatitudeDegrees = value;
                        this.AddConditionalIsDirty();
                        OnStartLatitudeDegreesChanged();
                    }
                    this.RaisePropertyChanged(() => StartLatitudeDegrees);
                }
            }
        }
    
        /// <summary>
        /// Whole minutes only; GetStartDirection always appends ".00" after this value.
        /// </summary>
        public int? StartLatitudeMinutes
        {
            get { return this.Entity?.StartLatitudeMinutes; }
            set
            {
                if (this.Entity != null)
                {
                    OnStartLatitudeMinutesChanging(ref value);
                    if (!object.Equals(this.Entity.StartLatitudeMinutes, value))
                    {
                        this.Entity.StartLatitudeMinutes = value;
                        this.AddConditionalIsDirty();
                        OnStartLatitudeMinutesChanged();
                    }
                    this.RaisePropertyChanged(() => StartLatitudeMinutes);
                }
            }
        }
    
        /// <summary>
        /// Stored as given, with no check against any set of letters, and shown verbatim after the
        /// latitude minutes.
        /// </summary>
        public string StartLatitudeDirection
        {
            get { return this.Entity?.StartLatitudeDirection; }
            set
            {
                if (this.Entity != null)
                {
                    OnStartLatitudeDirectionChanging(ref value);
                    if (!object.Equals(this.Entity.StartLatitudeDirection, value))
                    {
                        this.Entity.StartLatitudeDirection = value;
                        this.AddConditionalIsDirty();
                        OnStartLatitudeDirectionChanged();
                    }
                    this.RaisePropertyChanged(() => StartLatitudeDirection);
                }
            }
        }
    
        public int? StartLongitudeDegrees
        {
            get { return this.Entity?.StartLongitudeDegrees; }
            set
            {
                if (this.Entity != null)
                {
                    OnStartLongitudeDegreesChanging(ref value);
                    if (!object.Equals(this.Entity.StartLongitudeDegrees, value))
                    {
                        this.Entity.StartLongitudeDegrees = value;
                        this.AddConditionalIsDirty();
                        OnStartLongitudeDegreesChanged();
                    }
                    this.RaisePropertyChanged(() => StartLongitudeDegrees);
                }
            }
        }
    
        public int? StartLongitudeMinutes
        {
            get { return this.Entity?.StartLongitudeMinutes; }
            set
            {
                if (this.Entity != null)
                {
                    OnStartLongitudeMinutesChanging(ref value);
                    if (!object.Equals(this.Entity.StartLongitudeMinutes, value))
                    {
                        this.Entity.StartLongitudeMinutes = value;
                        this.AddConditionalIsDirty();
                        OnStartLongitudeMinutesChanged();
                    }
                    this.RaisePropertyChanged(() => StartLongitudeMinutes);
                }
            }
        }
    
        public string StartLongitudeDirection
        {
            get { return this.Entity?.StartLongitudeDirection; }
            set
            {
                if (this.Entity != null)
                {
                    OnStartLongitudeDirectionChanging(ref value);
                    if (!object.Equals(this.Entity.StartLongitudeDirection, value))
                    {
                        this.Entity.StartLongitudeDirection = value;
                        this.AddConditionalIsDirty();
                        OnStartLongitudeDirectionChanged();
                    }
                    this.RaisePropertyChanged(() => StartLongitudeDirection);
                }
            }
        }
    
        /// <summary>
        /// Only the hour and minute of this value reach Duration; the date part and seconds are not
        /// shown.
        /// </summary>
        public DateTime? StartTime
        {
            get { return this.Entity?.StartTime; }
            set
            {
                if (this.Entity != null)
                {
                    OnStartTimeChanging(ref value);
                    if (!object.Equals(this.Entity.StartTime, value))
                    {
                        this.Entity.StartTime = value;
                        this.AddConditionalIsDirty();
                        OnStartTimeChanged();
                    }
                    this.RaisePropertyChanged(() => StartTime);
                }
            }
        }
    
        /// <summary>
        /// The end position mirrors the start one, part for part, and feeds GetEndDirection.
        /// </summary>
        public int? EndLatitudeDegrees
        {
            get { return this.Entity?.EndLatitudeDegrees; }
            set
            {
                if (this.Entity != null)
                {
                    OnEndLatitudeDegreesChanging(ref value);
                    if (!object.Equals(this.Entity.EndLatitudeDegrees, value))
                    {
                        this.Entity.EndLatitudeDegrees = value;
                        this.AddConditionalIsDirty();
                        OnEndLatitudeDegreesChanged();
                    }
                    this.RaisePropertyChanged(() => EndLatitudeDegrees);
                }
            }
        }
    
        public int? EndLatitudeMinutes
        {
            get { return this.Entity?.EndLatitudeMinutes; }
            set
            {
                if (this.Entity != null)
                {
                    OnEndLatitudeMinutesChanging(ref value);
                    if (!object.Equals(this.Entity.EndLatitudeMinutes, value))
                    {
                        this.Entity.EndLatitudeMinutes = value;
                        this.AddConditionalIsDirty();
                        OnEndLatitudeMinutesChanged();
                    }
                    this.RaisePropertyChanged(() => EndLatitudeMinutes);
                }
            }
        }
    
        public string EndLatitudeDirection
        {
            get { return this.Entity?.EndLatitudeDirection; }
            set
            {
                if (this.Entity != null)
                {
                    OnEndLatitudeDirectionChanging(ref value);
                    if (!object.Equals(this.Entity.EndLatitudeDirection, value))
                    {
                        this.Entity.EndLatitudeDirection = value;
                        this.AddConditionalIsDirty();
                        OnEndLatitudeDirectionChanged();
                    }
                    this.RaisePropertyChanged(() => EndLatitudeDirection);
                }
            }
        }
    
        public int? EndLongitudeDegrees
        {
            get { return this.Entity?.EndLongitudeDegrees; }
            set
            {
                if (this.Entity != null)
                {
                    OnEndLongitudeDegreesChanging(ref value);
                    if (!object.Equals(this.Entity.EndLongitudeDegrees, value))
                    {
                        this.Entity.EndLongitudeDegrees = value;
                        this.AddConditionalIsDirty();
                        OnEndLongitudeDegreesChanged();
                    }
                    this.RaisePropertyChanged(() => EndLongitudeDegrees);
                }
            }
        }
    
        public int? EndLongitudeMinutes
        {
            get { return this.Entity?.EndLongitudeMinutes; }
            set
            {
                if (this.Entity != null)
                {
                    OnEndLongitudeMinutesChanging(ref value);
                    if (!object.Equals(this.Entity.EndLongitudeMinutes, value))
                    {
                        this.Entity.EndLongitudeMinutes = value;
                        this.AddConditionalIsDirty();
                        OnEndLongitudeMinutesChanged();
                    }
                    this.RaisePropertyChanged(() => EndLongitudeMinutes);
                }
            }
        }
    
        public string EndLongitudeDirection
        {
            get { return this.Entity?.EndLongitudeDirection; }
            set
            {
                if (this.Entity != null)
                {
                    OnEndLongitudeDirectionChanging(ref value);
                    if (!object.Equals(this.Entity.EndLongitudeDirection, value))
                    {
                        this.Entity.EndLongitudeDirection = value;
                        this.AddConditionalIsDirty();
                        OnEndLongitudeDirectionChanged();
                    }
                    this.RaisePropertyChanged(() => EndLongitudeDirection);
                }
            }
        }
    
        /// <summary>
        /// Only the hour and minute of this value reach Duration, as with StartTime.
        /// </summary>
        public DateTime? EndTime
        {
            get { return this.Entity?.EndTime; }
            set
            {
                if (this.Entity != null)
                {
                    OnEndTimeChanging(ref value);
                    if (!object.Equals(this.Entity.EndTime, value))
                    {
                        this.Entity.EndTime = value;
                        this.AddConditionalIsDirty();
                        OnEndTimeChanged();
                    }
                    this.RaisePropertyChanged(() => EndTime);
                }
            }
        }
    

        private string _parentId;

        /// <summary>
        /// Held on the view model, so changing it does not mark the entity dirty.
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set { Set(() => ParentId, ref _parentId, value); }
        }

        /// <summary>
        /// Wraps an existing entity with dirty marking turned on by passing true for
        /// isStartMarkingDirty.
        /// </summary>
        public MainEngineMonthlyPerformancePreviewViewModel(MainEngineMonthlyPerformancePreview entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, while the constructor that builds a new
        /// entity passes true. This constructor also skips OnCreated and calls only OnInitialised.
        /// </summary>
        public MainEngineMonthlyPerformancePreviewViewModel(MainEngineMonthlyPerformancePreview entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Performs no entity setup and calls neither OnCreated nor OnInitialised.
        /// </summary>
        public MainEngineMonthlyPerformancePreviewViewModel()
        {
        }

        /// <summary>
        /// Starts from a fresh empty entity and calls OnCreated before OnInitialised, so creation
        /// hooks run before initialisation hooks.
        /// </summary>
        public MainEngineMonthlyPerformancePreviewViewModel(INavigationContext context, bool isStartMarkingDirty): base(new MainEngineMonthlyPerformancePreview(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Builds the display by plain concatenation, and a null part becomes empty text. For 12,
        /// 30, "N", 45, 5, "E" the result is "12°, 30.00' N / 45°, 5.00' E". With every part null
        /// it is "°, .00'  / °, .00' ". Minutes are not zero-padded.
        /// </summary>
        private string GetStartDirection()
        {
            string startDir = this.StartLatitudeDegrees + "°, " + this.StartLatitudeMinutes + ".00' " + this.StartLatitudeDirection + " / " + this.StartLongitudeDegrees + "°, " + this.StartLongitudeMinutes + ".00' " + this.StartLongitudeDirection;

            return startDir;
        }

        /// <summary>
        /// Same format as GetStartDirection, applied to the end coordinate parts.
        /// </summary>
        private string GetEndDirection()
        {
            string endDir = this.EndLatitudeDegrees + "°, " + this.EndLatitudeMinutes + ".00' " + this.EndLatitudeDirection + " / " + this.EndLongitudeDegrees + "°, " + this.EndLongitudeMinutes + ".00' " + this.EndLongitudeDirection;


            return endDir;
        }

        /// <summary>
        /// Produces "HH:mm - HH:mm", padding hour and minute to two digits and using "00:00" for a
        /// missing side. For StartTime 07:05 and EndTime null, the result is "07:05 - 00:00".
        /// Because dates are ignored, a span that crosses midnight shows an end earlier than its
        /// start.
        /// </summary>
        private string GetDuration()
        {
            string duration = "";

            if (this.StartTime != null)
            {
                // The conditional adds a leading zero below 10, so hour 7 and minute 5 become
                // "07:05", and hour 14 stays "14".
                duration = (this.StartTime.Value.Hour < 10 ? "0" + this.StartTime.Value.Hour : this.StartTime.Value.Hour.ToString()) + ":" +
                    (this.StartTime.Value.Minute < 10 ? "0" + this.StartTime.Value.Minute : this.StartTime.Value.Minute.ToString());
            }
            else
            {
                duration = "00:00";
            }

            if (this.EndTime != null)
            {
                duration += " - " + (this.EndTime.Value.Hour < 10 ? "0" + this.EndTime.Value.Hour : this.EndTime.Value.Hour.ToString()) + ":" +
                    (this.EndTime.Value.Minute < 10 ? "0" + this.EndTime.Value.Minute : this.EndTime.Value.Minute.ToString());
            }
            else
            {
                duration += " - 00:00";
            }


            return duration;
        }

        /// <summary>
        /// Overrides the base delete step. It sends only the entity's PerformanceId to
        /// DeleteVesselPerformance and passes the cancellation token along.
        /// </summary>
        protected override async Task<UpdateResponse<MainEngineMonthlyPerformancePreview>> ExecuteDelete(MainEngineMonthlyPerformancePreview entity, CancellationToken token)
        {
            var result = await this.VMService.DataService.SSMarineVesselPerformanceAPI.DeleteVesselPerformance(entity.PerformanceId, token);

            // Any non-null API result counts as success, and its contents are not inspected. On
            // success the caller gets back the same entity instance it passed in; on a null result
            // it gets null.
            return result != null ? new UpdateResponse<MainEngineMonthlyPerformancePreview>
            {
                Result = entity
            } : null
            ;
        }
        /// <summary>
        /// Optional hooks for the setters above. Each Changing hook receives the incoming value by
        /// ref before the equality check, and each Changed hook runs only after a real write. Any
        /// that have no implementing declaration are dropped by the compiler together with their
        /// call sites.
        /// </summary>
        partial void OnPerformanceIdChanging(ref string value);
        partial void OnPerformanceIdChanged();
        partial void OnPerformanceDateChanging(ref DateTime? value);
        partial void OnPerformanceDateChanged();
        partial void OnSwellLengthChanging(ref string value);
        partial void OnSwellLengthChanged();
        partial void OnWavesChanging(ref string value);
        partial void OnWavesChanged();
        partial void OnSpeedOverGroundChanging(ref decimal? value);
        partial void OnSpeedOverGroundChanged();
        partial void OnStartLatitudeDegreesChanging(ref int? value);
        partial void OnStartLatitudeDegreesChanged();
        partial void OnStartLatitudeMinutesChanging(ref int? value);
        partial void OnStartLatitudeMinutesChanged();
        partial void OnStartLatitudeDirectionChanging(ref string value);
        partial void OnStartLatitudeDirectionChanged();
        partial void OnStartLongitudeDegreesChanging(ref int? value);
        partial void OnStartLongitudeDegreesChanged();
        partial void OnStartLongitudeMinutesChanging(ref int? value);
        partial void OnStartLongitudeMinutesChanged();
        partial void OnStartLongitudeDirectionChanging(ref string value);
        partial void OnStartLongitudeDirectionChanged();
        partial void OnStartTimeChanging(ref DateTime? value);
        partial void OnStartTimeChanged();
        partial void OnEndLatitudeDegreesChanging(ref int? value);
        partial void OnEndLatitudeDegreesChanged();
        partial void OnEndLatitudeMinutesChanging(ref int? value);
        partial void OnEndLatitudeMinutesChanged();
        partial void OnEndLatitudeDirectionChanging(ref string value);
        partial void OnEndLatitudeDirectionChanged();
        partial void OnEndLongitudeDegreesChanging(ref int? value);
        partial void OnEndLongitudeDegreesChanged();
        partial void OnEndLongitudeMinutesChanging(ref int? value);
        partial void OnEndLongitudeMinutesChanged();
        partial void OnEndLongitudeDirectionChanging(ref string value);
        partial void OnEndLongitudeDirectionChanged();
        partial void OnEndTimeChanging(ref DateTime? value);
        partial void OnEndTimeChanged();
    }
}
