/*
 * Wraps an escalation save request entity for binding and exposes three of its values as
 * change-notifying properties. Each setter writes through to the wrapped entity, marks the wrapper
 * dirty only when the value actually differs, and raises a property change whenever an entity is
 * present.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OfficeMOCTaskEscalationSaveRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMOCTaskEscalationSaveRequest>
    {
        #region Properties

        public string ModId
        {
            // Reads fall back to null when no entity is wrapped, so bindings can read safely
            // before an entity is assigned.
            get => Entity == null ? null : Entity.ModId;
            set
            {
                // With no entity the assignment is dropped silently and no change notification is
                // raised.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so listeners are notified on every
                    // assignment while an entity is wrapped.
                    RaisePropertyChanged(() => ModId);
                }
            }
        }

        public string VesselId
        {
            get => Entity == null ? null : Entity.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public bool RefetchAfterSave
        {
            // Reads as false without an entity, which is the type's default.
            get => Entity == null ? false : Entity.RefetchAfterSave;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RefetchAfterSave, value))
                    {
                        Entity.RefetchAfterSave = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RefetchAfterSave);
                }
            }
        }

        #endregion Properties
    }
}
