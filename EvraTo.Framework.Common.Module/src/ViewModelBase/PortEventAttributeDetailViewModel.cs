/*
 * Wraps one attribute of a port event, exposing its value, event date and tank capacity for
 * binding. A real change of Value marks the wrapper dirty, recomputes IsDeleted and raises
 * ValueChanged. Its validation is delegated to the ValidateAttribute callback supplied by the
 * owner. Cleanup detaches every ValueChanged handler and ValidateAttribute delegate before the
 * base cleanup.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortEventAttributeDetailViewModel : BaseEntityWrapper<PortEventAttributeDetail>
    {
        public decimal? Value
        {
            get => Entity?.Value;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Value, value))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();

                        // OnValueChanged runs only on an actual change and after the entity is
                        // updated, so handlers see the new value.
                        OnValueChanged();
                    }

                    RaisePropertyChanged(() => Value);
                }
            }
        }

        /// <summary>
        /// A multicast delegate returns the result of its last target, so only one attached
        /// callback's message counts.
        /// </summary>
        public Func<PortEventAttributeDetailViewModel, string> ValidateAttribute;

        public DateTime? EventDate
        {
            get => Entity?.EventDate;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EventDate, value))
                    {
                        Entity.EventDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EventDate);
                }
            }
        }

        public float? TankCapacity
        {
            get => Entity?.TankCapacity;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TankCapacity, value))
                    {
                        Entity.TankCapacity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TankCapacity);
                }
            }
        }

        private void OnValueChanged()
        {
            // An attribute with a PpeId whose value is cleared to null is flagged deleted;
            // assigning a value again, or having no PpeId, clears the flag.
            IsDeleted = !string.IsNullOrWhiteSpace(PpeId) && !Value.HasValue;
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ValueChanged;

        #region Add Validations

        private void AddValidations()
        {
            AddPropertyValidation(() => Value, () =>
            {
                // With no callback attached the rule yields null rather than string.Empty.
                return ValidateAttribute?.Invoke(this);
            });
        }

        #endregion

        #region Helper

        public void UpdateValidation()
        {
            // Re-raises the notification for Value without changing it, so bindings and validation
            // tied to Value can be refreshed from outside.
            RaisePropertyChanged(() => Value);
        }

        #endregion

        #region Clean

        public override void Cleanup()
        {
            if (ValueChanged != null)
            {
                foreach (EventHandler func in ValueChanged.GetInvocationList())
                {
                    ValueChanged -= func;
                }

                ValueChanged = null;
            }

            if (ValidateAttribute != null)
            {
                foreach (Func<PortEventAttributeDetailViewModel, string> func in ValidateAttribute.GetInvocationList())
                {
                    ValidateAttribute -= func;
                }

                ValidateAttribute = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
