/*
 * Request carrying a VesselId and a non-nullable ReferenceCII, which reads as 0 when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer
{
    [DataContract]
    public class CalculateAllYearVesselRequiredCIIRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public decimal ReferenceCII { get; set; }
    }
}
