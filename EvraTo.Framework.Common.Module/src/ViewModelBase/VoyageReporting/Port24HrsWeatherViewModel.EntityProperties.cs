/*
 * Presents five string fields of a Port24HrsWeather record, an id plus wave, swell and wind
 * values, as bindable properties that read and write the wrapped entity directly. Each constructor
 * that takes a navigation context hands an entity, either the caller's or a newly created one, to
 * the base wrapper and then calls OnInitialised, which registers validations. Each setter writes
 * through to the entity and calls AddConditionalIsDirty only when the stored value actually
 * changes.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    /// <summary>
    /// Wraps a Port24HrsWeather entity. While Entity is null, every setter does nothing and the
    /// getters return null or default.
    /// </summary>
    public partial class Port24HrsWeatherViewModel : BaseEntityWrapper<Port24HrsWeather>
    {

        #region events
        #endregion

        #region properties

        /// <summary>
        /// The comparison uses static object.Equals, so strings compare by value and case. Writing
        /// "X1" over "x1" counts as a change and marks the record, while writing "X1" over "X1"
        /// does not.
        /// </summary>
        public string PphId
        {
            get
            {
                return Entity?.PphId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PphId, value))
                    {
                        Entity.PphId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every set while an entity is present, even when nothing changed,
                    // so a control that wrote a value always re-reads it.
                    RaisePropertyChanged(() => PphId);
                }
            }
        }

        /// <summary>
        /// The wave, swell and wind properties repeat the same write-through pattern. The setters
        /// accept any string, including empty, and do no lookup or range check of their own.
        /// </summary>
        public string CurrentWaveDirection
        {
            get
            {
                return Entity?.CurrentWaveDirection;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentWaveDirection, value))
                    {
                        Entity.CurrentWaveDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentWaveDirection);
                }
            }
        }

        public string SwellDirectionId
        {
            get
            {
                return Entity?.SwellDirectionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SwellDirectionId, value))
                    {
                        Entity.SwellDirectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SwellDirectionId);
                }
            }
        }

        public string WindDirectionId
        {
            get
            {
                return Entity?.WindDirectionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WindDirectionId, value))
                    {
                        Entity.WindDirectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WindDirectionId);
                }
            }
        }

        public string WindForceId
        {
            get
            {
                return Entity?.WindForceId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WindForceId, value))
                    {
                        Entity.WindForceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WindForceId);
                }
            }
        }
        #endregion

        #region constructors

        /// <summary>
        /// Calls the four-argument base constructor with true, true, so the caller cannot choose
        /// isStartMarkingDirty here, unlike the overload below.
        /// </summary>
        public Port24HrsWeatherViewModel(Port24HrsWeather entity, INavigationContext context): base(entity, context, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Passes false as the third base argument, where the new-entity overload with the same
        /// flag passes true.
        /// </summary>
        public Port24HrsWeatherViewModel(Port24HrsWeather entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context,false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a freshly created Port24HrsWeather, so Entity is non-null from the start and every
        /// setter takes effect.
        /// </summary>
        public Port24HrsWeatherViewModel(INavigationContext context) : base(new Port24HrsWeather(), context, false, true)
        {
            OnInitialised();
        }

        public Port24HrsWeatherViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new Port24HrsWeather(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This constructor skips OnInitialised, so no validations are registered.
        /// </summary>
        public Port24HrsWeatherViewModel()
        {
        }

        #endregion

        #region private methods

        /// <summary>
        /// Runs as the last step of each constructor that takes a context, after the base
        /// constructor has stored the entity.
        /// </summary>
        private void OnInitialised()
        {
            AddValidations();
        }

        #endregion
        #region public methods
        #endregion
    }
}
