/*
 * Exposes the fields of a CompleteMocTaskDetail record as bindable properties, forwarding every
 * get and set to the wrapped Entity from BaseEntityWrapper. Each setter follows the same order. It
 * ignores the call when no entity is wrapped, and otherwise compares the new value with the stored
 * one. On a difference it writes the value and calls AddConditionalIsDirty. It then calls
 * RaisePropertyChanged for that property. While Entity is null, getters return the type default,
 * so bindings read null for the strings and the date instead of throwing.
 */
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CompleteMocTaskDetailViewModel : BaseEntityWrapper<CompleteMocTaskDetail>
    {
        public string VesselId
        {
            get
            {
                // With no entity wrapped, this yields null rather than throwing.
                return Entity != null ? Entity.VesselId : default;
            }
            set
            {
                // A set while Entity is null is dropped: nothing is stored, AddConditionalIsDirty
                // is not called and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals compares strings by ordinal value. "abc" to "ABC" counts as a
                    // change, and so does null to "", even though both look empty in a text box.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Reached only on a real change, so setting VesselId to the value it
                        // already holds does not call AddConditionalIsDirty.
                        AddConditionalIsDirty();
                    }
                    // This sits outside the change check, so a same-value set still raises the
                    // notification and bindings re-read the property.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string MtdId
        {
            get
            {
                return Entity != null ? Entity.MtdId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MtdId, value))
                    {
                        Entity.MtdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MtdId);
                }
            }
        }
        public System.DateTime? CompletionDate
        {
            get
            {
                return Entity != null ? Entity.CompletionDate : default;
            }
            set
            {
                if (Entity != null)
                {
                    // For DateTime?, two nulls are equal and two dates are equal when their ticks
                    // match. DateTime equality ignores Kind, so replacing a local time with a UTC
                    // time of the same ticks is neither written nor passed to
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.CompletionDate, value))
                    {
                        Entity.CompletionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletionDate);
                }
            }
        }
        public string CompletionRemarks
        {
            get
            {
                return Entity != null ? Entity.CompletionRemarks : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompletionRemarks, value))
                    {
                        Entity.CompletionRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletionRemarks);
                }
            }
        }
        public string CompletedBy
        {
            get
            {
                return Entity != null ? Entity.CompletedBy : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompletedBy, value))
                    {
                        Entity.CompletedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedBy);
                }
            }
        }
        /// <summary>
        /// This is stored apart from CompletedBy, and StatusDescription likewise apart from
        /// StatusId. Setting one of a pair leaves the other holding its old value.
        /// </summary>
        public string CompletedByName
        {
            get
            {
                return Entity != null ? Entity.CompletedByName : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompletedByName, value))
                    {
                        Entity.CompletedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedByName);
                }
            }
        }
        public string StatusId
        {
            get
            {
                return Entity != null ? Entity.StatusId : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        public string StatusDescription
        {
            get
            {
                return Entity != null ? Entity.StatusDescription : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
    }
}
