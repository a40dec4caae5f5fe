/*
 * Describes one rented spare as a serializable data contract. RemainingOnBoard is int? so an
 * unknown quantity travels as null rather than 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class LeavingMgmtRentedSpareDetail
    {
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string VesselInventoryName { get; set; }
        [DataMember]
        public int? RemainingOnBoard { get; set; }
        [DataMember]
        public string MeasurementUnitId { get; set; }
        [DataMember]
        public string RentedFromCompanyName { get; set; }
    }
}
