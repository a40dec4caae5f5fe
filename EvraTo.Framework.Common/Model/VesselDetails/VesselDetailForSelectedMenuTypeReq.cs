/*
 * Carries identifier, menuType, vesselId and showRatingIds as strings; the lower camel case names
 * are the serialized names, so renaming them changes the wire contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class VesselDetailForSelectedMenuTypeReq
    {
        [DataMember]
        public string identifier { get; set; }
        [DataMember]
        public string menuType { get; set; }
        [DataMember]
        public string vesselId { get; set; }
        [DataMember]
        public string showRatingIds { get; set; }
    }
}
