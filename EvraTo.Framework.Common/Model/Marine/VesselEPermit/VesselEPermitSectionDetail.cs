/*
 * Describes one section of a vessel e-permit: its identifiers, sequence number, lock flag, section
 * name, the section's HTML, and its data as a JSON string. EsdJsonData and EspHtml are opaque
 * strings here, and nothing in this type parses or checks them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselEPermit
{
    [DataContract]
    public class VesselEPermitSectionDetail
    {
        [DataMember]
        public string EspId { get; set; }
        [DataMember]
        public bool EsdIsLocked { get; set; }
        [DataMember]
        public string EsdId { get; set; }
        [DataMember]
        public string EphId { get; set; }
        /// <summary>
        /// A plain int, so a sequence number left out of incoming data reads as 0.
        /// </summary>
        [DataMember]
        public int EspSequenceNo { get; set; }
        [DataMember]
        public string MlaIdSection { get; set; }
        [DataMember]
        public string EsdJsonData { get; set; }
        [DataMember]
        public string EspHtml { get; set; }
        [DataMember]
        public int MaxPermitCount { get; set; }
        [DataMember]
        public string MlaIdNextStep { get; set; }
        [DataMember]
        public string SectionName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
