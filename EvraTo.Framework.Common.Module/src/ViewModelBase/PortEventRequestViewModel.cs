/*
 * Presents a PortEventRequest as a bindable view model by exposing three of its string fields,
 * VesselId, PosId and PsfId, through the base entity wrapper. Each property reads from and writes
 * to the wrapped Entity and does nothing when Entity is null. A change calls
 * AddConditionalIsDirty, and every set on an existing Entity raises a change notification. The
 * constructors either wrap a given entity or create a new one.
 */
using System;

using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PortEventRequestViewModel : BaseEntityWrapper<PortEventRequest>
    {
        /// <summary>
        /// The getter returns null when no entity is wrapped, and the setter is ignored in that
        /// case. PosId and PsfId follow the same pattern.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares nulls safely. For example, setting "A" over "A" skips
                    // the dirty mark, but the notification below is still raised.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => VesselId);
                }
            }
        }

        public string PosId
        {
            get
            {
                return Entity != null ? Entity.PosId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => PosId);
                }
            }
        }

        public string PsfId
        {
            get
            {
                return Entity != null ? Entity.PsfId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PsfId, value))
                    {
                        Entity.PsfId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged<string>(() => PsfId);
                }
            }
        }

        /// <summary>
        /// The two-argument overloads default isStartMarkingDirty to true.
        /// </summary>
        public PortEventRequestViewModel(PortEventRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public PortEventRequestViewModel(PortEventRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public PortEventRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh PortEventRequest and passes true as the third base argument, while the
        /// constructor that takes an entity passes false.
        /// </summary>
        public PortEventRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortEventRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Leaves Entity to the base default constructor. The null checks in the properties handle
        /// an unset Entity.
        /// </summary>
        public PortEventRequestViewModel()
        {
        }
    }
}
