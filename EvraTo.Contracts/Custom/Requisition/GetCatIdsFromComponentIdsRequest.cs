/*
 * Carries a vessel id and a list of component ids, and the list stays null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Requisition
{
    [DataContract]
    public class GetCatIdsFromComponentIdsRequest
    {
        [DataMember]
        public List<string> ComponentIds { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
