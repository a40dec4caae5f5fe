/*
 * Request pairing a JobId with a VesselId to look up linked JSA defect detail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.ManagementOfChange
{
    [DataContract]
    public class LinkedJsaDefectDetailRequest
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
