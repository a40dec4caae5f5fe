/*
 * Wraps one port 24-hour weather record. A change to the wind speed derives the wind force id
 * through a lookup supplied by the parent, and a row that has any detail filled in must have a
 * wind direction and a wind speed no greater than 99.99. Cleanup removes every delegate attached
 * to the lookup.
 */
using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    public partial class Port24HrsWeatherViewModel : BaseEntityWrapper<Port24HrsWeather>
    {
        /// <summary>
        /// This method should be set by the parent model to get the corresponsing Wind Force ID for the current Wind Speed
        /// </summary>
        public Func<decimal?, string> GetWindForceIdForCurrentWindSpeed;
        /// <summary>
        /// With no entity, this returns default(DateTime) and the setter does nothing.
        /// </summary>
        public DateTime RecorderAt { get { return Entity != null ? Entity.RecorderAt : default; } set { if (Entity != null) { if (!Equals(Entity.RecorderAt, value)) { Entity.RecorderAt = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RecorderAt); } } }
        public decimal? WindSpeed
        {
            get { return Entity?.WindSpeed; }
            // The entity is updated before OnWindSpeedChanged runs, so the lookup receives the new
            // speed.
            set { if (Entity != null) { if (!Equals(Entity.WindSpeed, value)) { Entity.WindSpeed = value; AddConditionalIsDirty(); OnWindSpeedChanged(); } RaisePropertyChanged(() => WindSpeed); } }
        }


        /// <summary>
        /// The wind force id is left unchanged when no lookup is assigned.
        /// </summary>
        private void OnWindSpeedChanged() 
        {
            if(GetWindForceIdForCurrentWindSpeed != null)
            {
                WindForceId = GetWindForceIdForCurrentWindSpeed.Invoke(WindSpeed);
            }            
        }

        /// <summary>
        /// Both rules apply only when the row has some data, so a completely empty row passes
        /// validation.
        /// </summary>
        private void AddValidations()
        {
            AddPropertyValidation(
                 () => WindDirectionId,
                () =>
                {
                    if (IsRecordDetailNotEmpty() && string.IsNullOrWhiteSpace(WindDirectionId))
                    {
                        return "Wind direction cannot be blank.";
                    }
                    return null;
                }      );
            AddPropertyValidation(
                 () => WindSpeed,
                () =>
                {
                    bool isDataFilled = IsRecordDetailNotEmpty();
                    if (isDataFilled && WindSpeed == null)
                    {
                        return "Wind speed cannot be blank.";
                    }                    
                    else if (isDataFilled && WindSpeed > 99.99M)
                    {
                        return string.Format("Wind speed cannot be greater than {0}", 99.99M);
                    }
                    return null;
                }      );
        }

        /// <summary>
        /// True when any of the five fields has a value. A string counts only if it is not blank.
        /// </summary>
        public bool IsRecordDetailNotEmpty()
        {
            return !string.IsNullOrWhiteSpace(PphId)
               || WindSpeed.HasValue
               || !string.IsNullOrWhiteSpace(WindDirectionId)
               || !string.IsNullOrWhiteSpace(SwellDirectionId) 
               || !string.IsNullOrWhiteSpace(CurrentWaveDirection);
        }

        public override void Cleanup()
        {
            if(GetWindForceIdForCurrentWindSpeed != null)
            {
                // Each delegate in the invocation list is removed one by one, and then the field
                // is set to null.
                foreach (Func<decimal?, string> item in GetWindForceIdForCurrentWindSpeed.GetInvocationList())
                {
                    GetWindForceIdForCurrentWindSpeed -= item;
                }
                GetWindForceIdForCurrentWindSpeed = null;
            }
            base.Cleanup();
        }
    }
}
