/*
 * Wraps an OrderDetailsForEntityIssueOrder entity so its delivery fields can be bound and edited.
 * Each property reads from Entity and falls back to null when there is none. Each setter ignores
 * the call without an Entity. Otherwise it writes the value and calls AddConditionalIsDirty only
 * when Object.Equals sees a change, then calls RaisePropertyChanged regardless.
 */
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no constructor, so instances come from the implicit parameterless one and Entity is
    /// whatever BaseEntityWrapper holds.
    /// </summary>
    public class OrderDetailsForEntityIssueOrderViewModel:BaseEntityWrapper<OrderDetailsForEntityIssueOrder>
    {
        /// <summary>
        /// DeliveryToCompanyId, DeliveryToCompanyName and DeliveryToCompanyTypeId are three
        /// independent strings; setting the id does not look up or refresh the name or type.
        /// </summary>
        public string DeliveryToCompanyId
        {
            get { return Entity == null ? null : Entity.DeliveryToCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.DeliveryToCompanyId, value))
                    {
                        Entity.DeliveryToCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryToCompanyId);
                }
            }
        }
        public string DeliveryToCompanyName
        {
            get { return Entity == null ? null : Entity.DeliveryToCompanyName; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.DeliveryToCompanyName, value))
                    {
                        Entity.DeliveryToCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryToCompanyName);
                }
            }
        }
        public string DeliveryToCompanyTypeId
        {
            get { return Entity == null ? null : Entity.DeliveryToCompanyTypeId; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.DeliveryToCompanyTypeId, value))
                    {
                        Entity.DeliveryToCompanyTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryToCompanyTypeId);
                }
            }
        }
        /// <summary>
        /// A null Entity and an entity without a delivery date both read as null. Equal DateTime
        /// values compare by ticks, so a difference in Kind alone is not written.
        /// </summary>
        public DateTime? DeliveryDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.DeliveryDate; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.DeliveryDate, value))
                    {
                        Entity.DeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryDate);
                }
            }
        }
        public EvraTo.DataServices.Shared.Contracts.Common.Lookup TransportMode
        {
            get { return Entity == null ? null : Entity.TransportMode; }
            set
            {
                if (Entity != null)
                {
                    // TransportMode is a reference type, so after its null checks Object.Equals
                    // falls through to Lookup's own Equals; an instance that Equals reports as
                    // equal is not written, and the old instance stays on the entity.
                    if(!Object.Equals(Entity.TransportMode, value))
                    {
                        Entity.TransportMode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransportMode);
                }
            }
        }
        /// <summary>
        /// Notes are stored verbatim, including empty or whitespace text; "" over null counts as a
        /// change.
        /// </summary>
        public string Notes
        {
            get { return Entity == null ? null : Entity.Notes; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }
        /// <summary>
        /// The id is stored as given; it is not checked against DeliveryToCompanyId or any address
        /// list before the write.
        /// </summary>
        public string DeliveryAddressId
        {
            get { return Entity == null ? null : Entity.DeliveryAddressId; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.DeliveryAddressId, value))
                    {
                        Entity.DeliveryAddressId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryAddressId);
                }
            }
        }
    }
}
