/*
 * Describes one requisition line. It holds an inventory item and equipment, three quantities,
 * account and class codes, and component data such as maker, model, serial number and service
 * dates. It also carries a deletion flag, linked basket ids and two marketplace flags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class CreateRequisitionLineDetails
    {
        [DataMember]
        public string VesselInventoryId { get; set; }
        /// <summary>
        /// The three quantities are plain ints with no range check, so negative values pass
        /// through, and each defaults to 0 when unset.
        /// </summary>
        [DataMember]
        public int QuantityRequired { get; set; }
        [DataMember]
        public int QuantityEnquired { get; set; }
        [DataMember]
        public int QuantityRemainingOnBoard { get; set; }
        [DataMember]
        public string EquipmentId { get; set; }
        [DataMember]
        public string OrderLineId { get; set; }
        [DataMember]
        public string ClassCode { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        /// <summary>
        /// Serialized with the line; receivers see null only when the sender left it unset.
        /// </summary>
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// Nullable, so an unknown service date or due date travels as null instead of
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> LastServiceDate { get; set; }
        [DataMember]
        public Nullable<System.DateTime> DueDate { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        /// <summary>
        /// Nullable, so criticality can be left unknown rather than forced to false.
        /// </summary>
        [DataMember]
        public Nullable<bool> IsCritical { get; set; }
        [DataMember]
        public string Position { get; set; }
        /// <summary>
        /// Only a flag; the line stays in whatever collection carries it.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Null when none are sent, as distinct from an empty list.
        /// </summary>
        [DataMember]
        public List<string> PurchaseBasketIds { get; set; }
        /// <summary>
        /// Two independent flags; nothing here stops both from being true at once.
        /// </summary>
        [DataMember]
        public bool IsItemNotValidatedWithMarketPlace { get; set; }
        [DataMember]
        public bool ItemNotFoundInMarketPlace { get; set; }
    }
}
