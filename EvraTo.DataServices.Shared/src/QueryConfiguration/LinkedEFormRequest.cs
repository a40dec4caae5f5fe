/*
 * Request contract naming a vessel, a linked table, an association type id and a list of
 * LinkedPkIds strings; the list is null when omitted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.QueryConfiguration
{
    [DataContract]
    public class LinkedEFormRequest
    {
        [DataMember]
        public List<string> LinkedPkIds { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string LinkedTable { get; set; }
        [DataMember]
        public string VlkIdAssociationType { get; set; }
    }
}
