/*
 * Wraps a NoonReport24Hweather entity for editing one weather entry: the recorded time, wind
 * direction, wind force and wind speed. Setters write through to Entity, call
 * AddConditionalIsDirty on real changes and raise change notification. A wind speed change also
 * fires WindSpeedChanged. ResetAndAddValidations registers a blank-value rule for each of the four
 * fields, and Cleanup detaches every WindSpeedChanged subscriber before the base cleanup.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class NoonReport24HweatherViewModel : BaseEntityWrapper<NoonReport24Hweather>
    {
        public DateTime? PhwRecordedAt
        {
            get { return Entity?.PhwRecordedAt; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhwRecordedAt, value))
                    {
                        Entity.PhwRecordedAt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PhwRecordedAt);
                }
            }
        }
        private DateTime _phwRecordedFrom;
        
        public decimal? PhwWindSpeed
        {
            get { return Entity?.PhwWindSpeed; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhwWindSpeed, value))
                    {
                        Entity.PhwWindSpeed = value;
                        AddConditionalIsDirty();
                        // Fired after the new speed is stored but before the property
                        // notification, so handlers already read the new value from PhwWindSpeed.
                        // It is not fired when the value is equal or when Entity is null.
                        OnPhwWindSpeedChanged();
                    }
                    RaisePropertyChanged(() => PhwWindSpeed);
                }
            }
        }
        
        public event EventHandler WindSpeedChanged;
        
        private void OnPhwWindSpeedChanged()
        {
            WindSpeedChanged?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// ResetValidation is called before the rules are added. Each rule returns a message when
        /// its field is invalid and null when it passes.
        /// </summary>
        public void ResetAndAddValidations()
        {
            ResetValidation();
            AddPropertyValidation(() => PhwRecordedAt , () =>
            {
                if (PhwRecordedAt == null)
                { return "Time cannot be blank"; }
                return null;
            }
            );
            AddPropertyValidation(() => PhwWindDir , () =>
            {
                // IsNullOrWhiteSpace makes an entry such as three spaces count as blank, the same
                // as null or empty.
                if (string.IsNullOrWhiteSpace(PhwWindDir))
                { return "Wind direction cannot be blank."; }
                return null;
            }
            );
            AddPropertyValidation(() => PhwWindForce , () =>
            {
                if (string.IsNullOrWhiteSpace(PhwWindForce))
                { return "Wind force cannot be blank"; }
                return null;
            }
            );
            AddPropertyValidation(() => PhwWindSpeed , () =>
            {
                // Only null fails this rule, so a wind speed of 0 is accepted.
                if (PhwWindSpeed == null)
                { return "Wind speed cannot be blank."; }
                return null;
            }
            );        
        }
        /// <summary>
        /// An event keeps a reference to each subscriber, so every delegate is removed and the
        /// field is cleared before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (WindSpeedChanged != null)
            {
                foreach (var d in WindSpeedChanged.GetInvocationList())
                {
                    WindSpeedChanged -= (EventHandler)d;
                }
                WindSpeedChanged = null;
            }
            base.Cleanup();
        }

        public string PhwWindDir
        {
            // Gives the same result as the ?. form used by the other getters: null while no entity
            // is wrapped.
            get { return Entity != null ? Entity.PhwWindDir : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhwWindDir, value))
                    {
                        Entity.PhwWindDir = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PhwWindDir);
                }
            }
        }

        public string PhwWindForce
        {
            get { return Entity != null ? Entity.PhwWindForce : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhwWindForce, value))
                    {
                        Entity.PhwWindForce = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PhwWindForce);
                }
            }
        }
    }
}
