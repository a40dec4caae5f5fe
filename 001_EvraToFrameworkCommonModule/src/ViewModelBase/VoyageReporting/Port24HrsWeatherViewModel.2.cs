using System;
using EvraTo.Contracts.Custom.Lookups;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Constant.CustomLookupType;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    /// <summary>
    /// Wraps a Port24HrsWeather entity. While Entity is null, every setter does nothing and the
    /// getters return null or default.
    /// </summary>
    public class Port24HrsWeatherViewModel : BaseEntityWrapper<Port24HrsWeather>
    {
        #region events
        /// <summary>
        /// Supplied by the owner to map a wind speed to a wind force id. While it is unset, a speed
        /// change leaves WindForceId as it is.
        /// </summary>
        public Func<decimal?, string> GetWindForceIdForCurrentWindSpeed;
        #endregion

        #region properties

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
                    RaisePropertyChanged(() => PphId);
                }
            }
        }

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

        public DateTime RecorderAt
        {
            get
            {
                return Entity == null ? default : Entity.RecorderAt;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecorderAt, value))
                    {
                        Entity.RecorderAt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecorderAt);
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

        public decimal? WindSpeed
        {
            get
            {
                return Entity == null ? default : Entity.WindSpeed;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WindSpeed, value))
                    {
                        Entity.WindSpeed = value;
                        AddConditionalIsDirty();
                        // Runs only on an actual change. The force id is written through its
                        // property, so it is also marked dirty and raised.
                        OnWindSpeedChanged();
                    }
                    RaisePropertyChanged(() => WindSpeed);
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

        public Port24HrsWeatherViewModel(Port24HrsWeather entity, INavigationContext context): base(entity, context, true, true)
        {
            OnInitialised();
        }

        public Port24HrsWeatherViewModel(Port24HrsWeather entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context,false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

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

        private void OnInitialised()
        {
            AddValidations();
        }

        private void OnWindSpeedChanged()
        {
            if (GetWindForceIdForCurrentWindSpeed != null)
            {
                WindForceId = GetWindForceIdForCurrentWindSpeed(WindSpeed);
            }
            
        }

        private void AddValidations()
        {
            // Wind direction is required only once any detail field is filled. A completely empty
            // row passes.
            base.AddPropertyValidation(() => WindDirectionId, () =>
            {
                if (IsRecordDetailNotEmpty() && string.IsNullOrWhiteSpace(WindDirectionId))
                {
                    return "Wind direction cannot be blank.";
                }

                return null;
            });

            base.AddPropertyValidation(() => WindSpeed, () =>
            {
                bool isFieldRequired = IsRecordDetailNotEmpty();
                // WindSpeed.Value is read only when isFieldRequired is true. A speed that has a
                // value always makes the row count as filled, so the limit applies to every
                // entered speed.
                if (isFieldRequired && !WindSpeed.HasValue) 
                {
                    return "Wind speed cannot be blank.";
                }
                else if(isFieldRequired && WindSpeed.Value > 99.99M)
                {
                    return $"Wind speed cannot be greater than {99.99M}";
                }

                return null;
            });
        }

        /// <summary>
        /// A row counts as filled when any of these five fields is set. RecorderAt and WindForceId
        /// are not counted.
        /// </summary>
        public bool IsRecordDetailNotEmpty()
        {
            return (!string.IsNullOrWhiteSpace(PphId) || WindSpeed.HasValue 
                || !string.IsNullOrWhiteSpace(WindDirectionId) || !string.IsNullOrWhiteSpace(SwellDirectionId) 
                || !string.IsNullOrWhiteSpace(CurrentWaveDirection));
        }
        #endregion

        #region public methods

        public override void Cleanup()
        {
            // Removes every subscribed handler so that this view model holds no reference to them
            // after cleanup.
            if (GetWindForceIdForCurrentWindSpeed != null)
            {
                foreach (Func<decimal?, string> @delegate in GetWindForceIdForCurrentWindSpeed.GetInvocationList())
                {
                    GetWindForceIdForCurrentWindSpeed -= @delegate;
                }
                GetWindForceIdForCurrentWindSpeed = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
