/*
 * Carries a VdiId and a VesselId, both strings, in one serialized request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetNonTradingPeriodForEditRequest
    {
        [DataMember]
        public string VdiId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
