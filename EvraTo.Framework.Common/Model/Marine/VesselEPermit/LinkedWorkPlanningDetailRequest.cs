/*
 * Has the same four string members as LinkedEpermitDetailRequest but is a distinct contract type,
 * so one cannot be passed where the other is expected.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselEPermit
{
    [DataContract]
    public class LinkedWorkPlanningDetailRequest
    {
        [DataMember]
        public string LinkedPkId { get; set; }
        [DataMember]
        public string LinkedTable { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkIdAssociationType { get; set; }
    }
}
