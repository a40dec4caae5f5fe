/*
 * Wraps an OrderDetailsForIssueOrder entity for editing, passing each property through to Entity.
 * Getters return null when there is no Entity, and setters then do nothing. Otherwise a setter
 * writes the value and calls AddConditionalIsDirty only when Object.Equals reports a change, then
 * calls RaisePropertyChanged in every case.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Has no constructor of its own; instances use the implicit parameterless constructor and rely
    /// on BaseEntityWrapper for Entity.
    /// </summary>
    public class OrderDetailsForIssueOrderViewModel:BaseEntityWrapper<OrderDetailsForIssueOrder>
    {
        public EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails DeliveryToCompany
        {
            get { return Entity == null ? null : Entity.DeliveryToCompany; }
            set
            {
                if (Entity != null)
                {
                    // CompanyDetails is compared with Object.Equals, which uses that type's Equals
                    // after its null checks; if that compares by reference, editing fields on the
                    // same instance and reassigning it does not mark dirty.
                    if(!Object.Equals(Entity.DeliveryToCompany, value))
                    {
                        Entity.DeliveryToCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryToCompany);
                }
            }
        }
        /// <summary>
        /// The whole PortDetail object is swapped in; its members are not wrapped or watched here,
        /// so edits made inside it raise no notification from this wrapper.
        /// </summary>
        public PortDetail PortDetails
        {
            get { return Entity == null ? null : Entity.PortDetails; }
            set
            {
                if (Entity != null)
                {
                    if(!Object.Equals(Entity.PortDetails, value))
                    {
                        Entity.PortDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortDetails);
                }
            }
        }
        /// <summary>
        /// A missing Entity and a missing date both read as null, and values equal in ticks but
        /// different in Kind count as unchanged.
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
                    if(!Object.Equals(Entity.TransportMode, value))
                    {
                        Entity.TransportMode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransportMode);
                }
            }
        }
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
        /// Stored independently of DeliveryToCompany; nothing here checks that the address id
        /// belongs to that company.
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
