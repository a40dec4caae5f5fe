/*
 * Request contract with a SourceId and a list of association type ids; null and empty lists
 * serialize differently.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.EPermitMaintainer
{
    [DataContract]
    public class LinkedEPermitMaintainerDetailRequest
    {
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public List<string> VlkIdsAssociationTypeList { get; set; }
    }
}
