/*
 * Exposes a FormVesselAllocation entity to bindings through one pass-through property per field,
 * each reading from and writing to the wrapped Entity held by BaseEntityWrapper. Every setter
 * follows the same order. It ignores the call when there is no Entity. It writes the value and
 * calls AddConditionalIsDirty only when the value really differs. It then raises PropertyChanged.
 * Identity between two wrappers is decided by FormVesselAllocationId alone.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FormVesselAllocationViewModel : BaseEntityWrapper<FormVesselAllocation>
    {
        public DateTime CreatedOn
        {
            // With no Entity the getter returns default(DateTime), which is DateTime.MinValue,
            // rather than throwing; FormDateCreated does the same.
            get { return Entity == null ? default(DateTime) : Entity.CreatedOn; }
            set
            {
                // When Entity is null the assigned value is dropped and no change notification is
                // raised, so a binding reads back the default.
                if (Entity != null)
                {
                    // object.Equals keeps an unchanged value from calling AddConditionalIsDirty;
                    // the notification below is still raised for any assignment while an Entity
                    // exists, even an equal one.
                    if (!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);

                }
            }
        }

        public DateTime FormDateCreated
        {
            get { return Entity == null ? default(DateTime) : Entity.FormDateCreated; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormDateCreated, value))
                    {
                        Entity.FormDateCreated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormDateCreated);

                }
            }
        }

        public String FormId
        {
            // String fields read as null when there is no Entity, so bindings must accept null.
            get { return Entity == null ? null : Entity.FormId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormId, value))
                    {
                        Entity.FormId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormId);

                }
            }
        }

        public Boolean FormIsActive
        {
            // A missing Entity reads as false, which cannot be told apart from an entity whose
            // flag is false.
            get { return Entity == null ? false : Entity.FormIsActive; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormIsActive, value))
                    {
                        Entity.FormIsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormIsActive);

                }
            }
        }

        public String FormName
        {
            get { return Entity == null ? null : Entity.FormName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormName, value))
                    {
                        Entity.FormName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormName);

                }
            }
        }

        public String FormVesselAllocationId
        {
            get { return Entity == null ? null : Entity.FormVesselAllocationId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormVesselAllocationId, value))
                    {
                        Entity.FormVesselAllocationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormVesselAllocationId);

                }
            }
        }

        public String VesId
        {
            get { return Entity == null ? null : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);

                }
            }
        }

        public String VesselName
        {
            get { return Entity == null ? null : Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);

                }
            }
        }

        /// <summary>
        /// Compares only FormVesselAllocationId via object.Equals, so two wrappers whose ids are
        /// both null, for example both without an Entity, count as equal. vm must not be null,
        /// because reading vm.FormVesselAllocationId on a null argument throws
        /// NullReferenceException. This is an overload and does not override object.Equals or
        /// GetHashCode.
        /// </summary>
        public bool Equals(FormVesselAllocationViewModel vm)
        {
            return object.Equals(vm.FormVesselAllocationId, this.FormVesselAllocationId);
        }
    }
}
