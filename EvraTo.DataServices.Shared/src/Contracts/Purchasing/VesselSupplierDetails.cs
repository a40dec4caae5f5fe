/*
 * Identifies a supplier by id and name, with its country code, town and an order count. The count
 * arrives as 0 when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class VesselSupplierDetails
    {
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public int OXOrderCount { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public string TownName { get; set; }
    }
}
