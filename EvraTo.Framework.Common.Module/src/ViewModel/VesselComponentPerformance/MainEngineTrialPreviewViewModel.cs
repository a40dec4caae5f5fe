/*
 * Wraps a MainEngineTrialPreview entity for data binding. Entity-backed properties read through
 * Entity. Their setters act only when Entity is non-null: they run a Changing hook that may
 * rewrite the value, and on a real change they store it, mark the wrapper dirty and run a Changed
 * hook, raising PropertyChanged in every case. The trial position is stored as separate degree,
 * minute and direction parts, and this class builds no display text from them. Three constructors
 * cover no setup, a new empty entity, or wrapping an existing one.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance
{
    using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Contracts;
    using System;
    using System.Linq.Expressions;
    
    
    public partial class MainEngineTrialPreviewViewModel : BaseEntityWrapper<MainEngineTrialPreview>
    {
                

        /// <summary>
        /// With Entity null, the getter returns null and assignments are ignored, with no hook and
        /// no notification. Otherwise the Changing hook may replace the value, and only a value
        /// that differs from the stored one is written, marked dirty and passed to the Changed
        /// hook.
        /// </summary>
        public string PerformanceTrialId
        {
            get { return this.Entity?.PerformanceTrialId; }
            set
            {
                if (this.Entity != null)
                {
                    OnPerformanceTrialIdChanging(ref value);
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // reassigning the same id leaves the dirty state alone.
                    if (!object.Equals(this.Entity.PerformanceTrialId, value))
                    {
                        this.Entity.PerformanceTrialId = value;
                        this.AddConditionalIsDirty();
                        OnPerformanceTrialIdChanged();
                    }
                    // Raised even when the value did not change, so bindings are notified on every
                    // assignment while Entity exists.
                    this.RaisePropertyChanged(() => PerformanceTrialId);
                }
            }
        }
    
        /// <summary>
        /// DateTime? equality includes the time of day, so a different time on the same date counts
        /// as a change.
        /// </summary>
        public DateTime? TrialDate
        {
            get { return this.Entity?.TrialDate; }
            set
            {
                if (this.Entity != null)
                {
                    OnTrialDateChanging(ref value);
                    if (!object.Equals(this.Entity.TrialDate, value))
                    {
                        this.Entity.TrialDate = value;
                        this.AddConditionalIsDirty();
                        OnTrialDateChanged();
                    }
                    this.RaisePropertyChanged(() => TrialDate);
                }
            }
        }
    
        /// <summary>
        /// Free text with no check against a fixed set of values; only an exact string difference
        /// marks the entity dirty.
        /// </summary>
        public string TrialType
        {
            get { return this.Entity?.TrialType; }
            set
            {
                if (this.Entity != null)
                {
                    OnTrialTypeChanging(ref value);
                    if (!object.Equals(this.Entity.TrialType, value))
                    {
                        this.Entity.TrialType = value;
                        this.AddConditionalIsDirty();
                        OnTrialTypeChanged();
                    }
                    this.RaisePropertyChanged(() => TrialType);
                }
            }
        }
    
        public string TrialPlace
        {
            get { return this.Entity?.TrialPlace; }
            set
            {
                if (this.Entity != null)
                {
                    OnTrialPlaceChanging(ref value);
                    if (!object.Equals(this.Entity.TrialPlace, value))
                    {
                        this.Entity.TrialPlace = value;
                        this.AddConditionalIsDirty();
                        OnTrialPlaceChanged();
                    }
                    this.RaisePropertyChanged(() => TrialPlace);
                }
            }
        }
    
        /// <summary>
        /// The first of three position parts, with LatitudeMinutes and LatitudeDirection. They are
        /// set and flagged dirty independently, so a partial edit leaves the other two parts
        /// unchanged.
        /// </summary>
        public int? LatitudeDegrees
        {
            get { return this.Entity?.LatitudeDegrees; }
            set
            {
                if (this.Entity != null)
                {
                    OnLatitudeDegreesChanging(ref value);
                    if (!object.Equals(this.Entity.LatitudeDegrees, value))
                    {
                        this.Entity.LatitudeDegrees = value;
                        this.AddConditionalIsDirty();
                        OnLatitudeDegreesChanged();
                    }
                    this.RaisePropertyChanged(() => LatitudeDegrees);
                }
            }
        }
    
        public int? LatitudeMinutes
        {
            get { return this.Entity?.LatitudeMinutes; }
            set
            {
                if (this.Entity != null)
                {
                    OnLatitudeMinutesChanging(ref value);
                    if (!object.Equals(this.Entity.LatitudeMinutes, value))
                    {
                        this.Entity.LatitudeMinutes = value;
                        this.AddConditionalIsDirty();
                        OnLatitudeMinutesChanged();
                    }
                    this.RaisePropertyChanged(() => LatitudeMinutes);
                }
            }
        }
    
        public string LatitudeDirection
        {
            get { return this.Entity?.LatitudeDirection; }
            set
            {
                if (this.Entity != null)
                {
                    OnLatitudeDirectionChanging(ref value);
                    if (!object.Equals(this.Entity.LatitudeDirection, value))
                    {
                        this.Entity.LatitudeDirection = value;
                        this.AddConditionalIsDirty();
                        OnLatitudeDirectionChanged();
                    }
                    this.RaisePropertyChanged(() => LatitudeDirection);
                }
            }
        }
    
        /// <summary>
        /// Longitude follows the same three-part layout as latitude, with the same independent
        /// change tracking.
        /// </summary>
        public int? LongitudeDegrees
        {
            get { return this.Entity?.LongitudeDegrees; }
            set
            {
                if (this.Entity != null)
                {
                    OnLongitudeDegreesChanging(ref value);
                    if (!object.Equals(this.Entity.LongitudeDegrees, value))
                    {
                        this.Entity.LongitudeDegrees = value;
                        this.AddConditionalIsDirty();
                        OnLongitudeDegreesChanged();
                    }
                    this.RaisePropertyChanged(() => LongitudeDegrees);
                }
            }
        }
    
        public int? LongitudeMinutes
        {
            get { return this.Entity?.LongitudeMinutes; }
            set
            {
                if (this.Entity != null)
                {
                    OnLongitudeMinutesChanging(ref value);
                    if (!object.Equals(this.Entity.LongitudeMinutes, value))
                    {
                        this.Entity.LongitudeMinutes = value;
                        this.AddConditionalIsDirty();
                        OnLongitudeMinutesChanged();
                    }
                    this.RaisePropertyChanged(() => LongitudeMinutes);
                }
            }
        }
    
        public string LongitudeDirection
        {
            get { return this.Entity?.LongitudeDirection; }
            set
            {
                if (this.Entity != null)
                {
                    OnLongitudeDirectionChanging(ref value);
                    if (!object.Equals(this.Entity.LongitudeDirection, value))
                    {
                        this.Entity.LongitudeDirection = value;
                        this.AddConditionalIsDirty();
                        OnLongitudeDirectionChanged();
                    }
                    this.RaisePropertyChanged(() => LongitudeDirection);
                }
            }
        }
    
        /// <summary>
        /// Performs no entity setup and calls neither OnCreated nor OnInitialised.
        /// </summary>
        public MainEngineTrialPreviewViewModel()
        {
        }

        /// <summary>
        /// Starts from a fresh empty entity and passes true as the base's third argument. OnCreated
        /// runs before OnInitialised.
        /// </summary>
        public MainEngineTrialPreviewViewModel(INavigationContext context, bool isStartMarkingDirty): base(new MainEngineTrialPreview(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity, passing false as the third base argument and always true for
        /// isStartMarkingDirty. Unlike the new-entity constructor, it calls only OnInitialised.
        /// </summary>
        public MainEngineTrialPreviewViewModel(MainEngineTrialPreview entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            this.OnInitialised();
        }
        /// <summary>
        /// Optional hooks for the setters above. Each Changing hook gets the value by ref before
        /// the equality check, and each Changed hook runs only after a real write. Hooks without an
        /// implementing declaration are removed by the compiler along with their calls.
        /// </summary>
        partial void OnPerformanceTrialIdChanging(ref string value);
        partial void OnPerformanceTrialIdChanged();
        partial void OnTrialDateChanging(ref DateTime? value);
        partial void OnTrialDateChanged();
        partial void OnTrialTypeChanging(ref string value);
        partial void OnTrialTypeChanged();
        partial void OnTrialPlaceChanging(ref string value);
        partial void OnTrialPlaceChanged();
        partial void OnLatitudeDegreesChanging(ref int? value);
        partial void OnLatitudeDegreesChanged();
        partial void OnLatitudeMinutesChanging(ref int? value);
        partial void OnLatitudeMinutesChanged();
        partial void OnLatitudeDirectionChanging(ref string value);
        partial void OnLatitudeDirectionChanged();
        partial void OnLongitudeDegreesChanging(ref int? value);
        partial void OnLongitudeDegreesChanged();
        partial void OnLongitudeMinutesChanging(ref int? value);
        partial void OnLongitudeMinutesChanged();
        partial void OnLongitudeDirectionChanging(ref string value);
        partial void OnLongitudeDirectionChanged();
    }
}
