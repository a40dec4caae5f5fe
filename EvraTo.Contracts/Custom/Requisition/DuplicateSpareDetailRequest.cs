/*
 * Request identifying a spare by maker reference number and part name within a vessel, together
 * with a VivId, for duplicate spare detail lookups.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Requisition
{
    [DataContract]
    public class DuplicateSpareDetailRequest
    {
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VivId { get; set; }
    }
}
