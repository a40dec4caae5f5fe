/*
 * Requests the values of several named vessel-specific attributes for one vessel id in a single
 * call.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class VesselAttributeSpecificValueReq
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<string> VesselSpecificAttributes { get; set; }
    }
}
