/*
 * Serializable request for parts linked to a vessel, with the same four fields as
 * LinkedComponentRequest: linked primary-key ids, association type and linked table name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSInventory
{
    [DataContract]
    public class LinkedPartRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<string> LinkedPkIds { get; set; }
        [DataMember]
        public string VlkIdAssociationType { get; set; }
        [DataMember]
        public string LinkedTable { get; set; }
    }
}
