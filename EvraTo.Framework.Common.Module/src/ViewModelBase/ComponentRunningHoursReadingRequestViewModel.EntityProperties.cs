/*
 * Part of a view model that wraps a ComponentRunningHoursReadingRequest and exposes a component
 * identifier and three boolean flags backed by the wrapped Entity. Each setter stores a value only
 * if it differs from the entity's current one, and calls AddConditionalIsDirty in that case. It
 * then raises PropertyChanged whenever an entity exists. The constructors either wrap a supplied
 * request or create a blank one, and default isStartMarkingDirty to true.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ComponentRunningHoursReadingRequestViewModel : BaseEntityWrapper<ComponentRunningHoursReadingRequest>
    {
        #region Properties

        public string ComponentId
        {
            get
            {
                // Returns null when no entity is attached, matching the other properties of this
                // wrapper.
                if (Entity != null)
                    return Entity.ComponentId;
                return default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public bool HasRunningHours
        {
            get
            {
                // With no entity this reads false, which cannot be told apart from an entity whose
                // flag is false.
                if (Entity != null)
                    return Entity.HasRunningHours;
                return default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // Setting true over an existing true counts as no change, so the store and
                    // dirty tracking are skipped.
                    if (!Equals(Entity.HasRunningHours, value))
                    {
                        Entity.HasRunningHours = value;
                        AddConditionalIsDirty();
                    }
                    // The notification fires after the optional dirty marking, and it also fires
                    // for unchanged values.
                    RaisePropertyChanged(() => HasRunningHours);
                }
            }
        }

        public bool HasRevolutions
        {
            get
            {
                if (Entity != null)
                    return Entity.HasRevolutions;
                return default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasRevolutions, value))
                    {
                        Entity.HasRevolutions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasRevolutions);
                }
            }
        }

        public bool HasEvents
        {
            get
            {
                if (Entity != null)
                    return Entity.HasEvents;
                return default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasEvents, value))
                    {
                        Entity.HasEvents = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasEvents);
                }
            }
        }
        #endregion Properties

        public ComponentRunningHoursReadingRequestViewModel(ComponentRunningHoursReadingRequest entity, INavigationContext context)
               : this(entity, context, true)
        {
        }

        /// <summary>
        /// An existing request is wrapped with false as the third base argument; the blank-request
        /// constructor passes true there.
        /// </summary>
        public ComponentRunningHoursReadingRequestViewModel(ComponentRunningHoursReadingRequest entity, INavigationContext context, bool isStartMarkingDirty)
               : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ComponentRunningHoursReadingRequestViewModel(INavigationContext context)
               : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created request instead of one supplied by the caller.
        /// </summary>
        public ComponentRunningHoursReadingRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
               : base(new ComponentRunningHoursReadingRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Leaves the entity and context to the base class's parameterless constructor.
        /// </summary>
        public ComponentRunningHoursReadingRequestViewModel()
        {
        }
    }
}
