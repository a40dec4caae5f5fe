/*
 * Wraps one engine log book vessel parameter record for data binding, exposing its identifiers,
 * names, unit, active flag and manufacturer and vessel minimum and maximum limits as bindable
 * properties. Each setter writes through to the entity only when one is present and the value
 * differs, then marks the wrapper dirty; the change notification is raised whenever an entity is
 * present, even for an equal value. An owner that passes a callback to the entity-taking
 * constructor hears about every dirty-state change before the base handles it.
 */
using System;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EngineLogBookVesselParameterViewModel : BaseEntityWrapper<EngineLogBookVesselParameter>
    {
        /// <summary>
        /// Stored only by the entity-taking constructor; with the parameterless constructor it
        /// stays null, so OnIsDirtyChanged then runs the base handling alone.
        /// </summary>
        private Action _onDirtyChanged;

        /// <summary>
        /// With no entity the getter yields null and the setter ignores the value.
        /// </summary>
        public string VesselParameterId
        {
            get { return Entity?.VesselParameterId; }
            set
            {
                if (Entity != null)
                {
                    // String comparison is by content, so re-entering the same identifier does not
                    // mark the wrapper dirty.
                    if (!object.Equals(Entity.VesselParameterId, value))
                    {
                        Entity.VesselParameterId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the equality check, so a binding re-reads the entity even
                    // after an assignment that changed nothing.
                    RaisePropertyChanged(() => VesselParameterId);
                }
                
            }
        }

        public string ComponentGroupId
        {
            get { return Entity?.ComponentGroupId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentGroupId, value))
                    {
                        Entity.ComponentGroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentGroupId);
                }

            }
        }

        public string ComponentGroupName
        {
            get { return Entity?.ComponentGroupName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentGroupName, value))
                    {
                        Entity.ComponentGroupName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentGroupName);
                }

            }
        }

        public string ParameterName
        {
            get { return Entity?.ParameterName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParameterName, value))
                    {
                        Entity.ParameterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParameterName);
                }

            }
        }

        public string MeasurementUnit
        {
            get { return Entity?.MeasurementUnit; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasurementUnit);
                }

            }
        }

        /// <summary>
        /// With no entity the getter reports false rather than null, because the property is a
        /// plain bool; the setter then does nothing.
        /// </summary>
        public bool IsActive
        {
            get { return Entity?.IsActive ?? false; }
            set
            {
                if (Entity != null)
                {
                    // Boxed bool comparison: assigning the current value again is a no-op for the
                    // dirty state.
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }

            }
        }

        /// <summary>
        /// Null and a number are unequal here, so clearing a limit or filling in a missing one
        /// marks the wrapper dirty.
        /// </summary>
        public decimal? ManufactureMinimumValue
        {
            get { return Entity?.ManufactureMinimumValue; }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value, so replacing 5.0 with 5.00 counts
                    // as equal: the entity keeps 5.0 and nothing is marked dirty.
                    if (!object.Equals(Entity.ManufactureMinimumValue, value))
                    {
                        Entity.ManufactureMinimumValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManufactureMinimumValue);
                }

            }
        }

        public decimal? ManufactureMaximumValue
        {
            get { return Entity?.ManufactureMaximumValue; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManufactureMaximumValue, value))
                    {
                        Entity.ManufactureMaximumValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManufactureMaximumValue);
                }

            }
        }

        /// <summary>
        /// Each limit is set on its own; these setters do not compare a minimum with its maximum,
        /// so the two may be changed in either order.
        /// </summary>
        public decimal? VesselParameterMinimumValue
        {
            get { return Entity?.VesselParameterMinimumValue; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselParameterMinimumValue, value))
                    {
                        Entity.VesselParameterMinimumValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselParameterMinimumValue);
                }

            }
        }

        public decimal? VesselParameterMaximumValue
        {
            get { return Entity?.VesselParameterMaximumValue; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselParameterMaximumValue, value))
                    {
                        Entity.VesselParameterMaximumValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselParameterMaximumValue);
                }

            }
        }

        public string VesselParameterCode
        {
            get { return Entity?.VesselParameterCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselParameterCode, value))
                    {
                        Entity.VesselParameterCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselParameterCode);
                }

            }
        }
        public string MutId
        {
            get { return Entity?.MutId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MutId, value))
                    {
                        Entity.MutId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MutId);
                }

            }
        }

        /// <summary>
        /// The owner's callback runs first, then the base; when no callback was given only the base
        /// runs.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            if (_onDirtyChanged != null)
            {
                _onDirtyChanged();
            }
            base.OnIsDirtyChanged();
        }

        /// <summary>
        /// Wraps a new, empty vessel parameter.
        /// </summary>
        public EngineLogBookVesselParameterViewModel()
        {
        }

        /// <summary>
        /// Wraps an existing vessel parameter; the action runs when the wrapper's dirty state changes.
        /// </summary>
        public EngineLogBookVesselParameterViewModel(EngineLogBookVesselParameter entity, EvraTo.Framework.Common.Services.INavigationContext context, Action onDirtyChanged)
            : base(entity, context, false, true, true)
        {
            // Stored after the base constructor has run, so a dirty change raised during base
            // construction would not reach this callback.
            _onDirtyChanged = onDirtyChanged;
        }
    }
}
