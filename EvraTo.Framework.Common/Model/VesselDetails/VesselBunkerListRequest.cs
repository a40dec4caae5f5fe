/*
 * Carries a VesId with an OilType string; either may be null when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselBunkerListRequest
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string OilType { get; set; }
    }
}
