/*
 * Describes one tank compartment record by VtbId and VesId, with optional decimal volume, SG and
 * weight plus free-text remarks.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselTankBallDetails
    {
        [DataMember]
        public decimal? VtbVolume { get; set; }
        [DataMember]
        public decimal? VtbSg { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VtbCompart { get; set; }
        [DataMember]
        public decimal? VtbWeight { get; set; }
        [DataMember]
        public string VctId { get; set; }
        /// <summary>
        /// VtbDeleted is a plain bool, so it deserializes as false when omitted.
        /// </summary>
        [DataMember]
        public bool VtbDeleted { get; set; }
        [DataMember]
        public string VtbId { get; set; }
        [DataMember]
        public string VtbRemarks { get; set; }
    }
}
