/*
 * Describes a service performed on a vessel component for an order line. It holds the component
 * and inventory identifiers, the service name and unit, the last service and warranty dates, a
 * deleted flag, and component identity such as position, class code, maker, designer and serial
 * number.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class VesselOrderService
    {

        [DataMember]
        public string OrderLineId { get; set; }

        [DataMember]
        public string ComponentId { get; set; }

        [DataMember]
        public string VesselInventoryId { get; set; }

        [DataMember]
        public string ServiceName { get; set; }

        /// <summary>
        /// Nullable, so a component that has never been serviced can have no date.
        /// </summary>
        [DataMember]
        public DateTime? LastServiceDate { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string SystemAreaId { get; set; }

        [DataMember]
        public string ComponentName { get; set; }

        [DataMember]
        public string ServiceUnit { get; set; }

        /// <summary>
        /// A deleted service is still carried in the contract with this flag set rather than being
        /// left out.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Null unless the sender fills it; receivers should check before enumerating.
        /// </summary>
        [DataMember]
        public List<ServiceComponentDetail> ComponentDetail { get; set; }

        [DataMember]
        public DateTime? WarrantyDate { get; set; }

        [DataMember]
        public string Position { get; set; }

        [DataMember]
        public string ClassCode { get; set; }

        [DataMember]
        public string Maker { get; set; }

        [DataMember]
        public string Designer { get; set; }

        [DataMember]
        public string SerialNumber { get; set; }

    }
}
