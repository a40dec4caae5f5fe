/*
 * Criteria for a component search: component and part names, codes, maker reference values, and
 * vessel and designer ids, all as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class SearchComponentRequest
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        /// <summary>
        /// A plain bool, so a sender that omits it is read as false.
        /// </summary>
        [DataMember]
        public bool IsRequiredVesselDetail { get; set; }
        [DataMember]
        public string DesignerId { get; set; }
        [DataMember]
        public string ComponentMakerReferenceId { get; set; }
    }
}
