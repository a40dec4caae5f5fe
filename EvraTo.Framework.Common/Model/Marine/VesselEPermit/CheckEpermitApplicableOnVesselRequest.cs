/*
 * Request pairing a parent e-permit id with a vessel id to ask whether e-permits apply to that
 * vessel.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselEPermit
{
    [DataContract]
    public class CheckEpermitApplicableOnVesselRequest
    {
        [DataMember]
        public string EpmParentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
