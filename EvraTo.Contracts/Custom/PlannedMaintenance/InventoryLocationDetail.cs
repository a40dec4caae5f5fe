/*
 * Describes one inventory location on a vessel by its ids and description, with an IsDeleted flag
 * that defaults to false when it is not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class InventoryLocationDetail
    {
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PltId { get; set; }
        [DataMember]
        public string LocationDescription { get; set; }
        [DataMember]
        public string PigId { get; set; }
    }
}
