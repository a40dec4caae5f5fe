/*
 * Serializable request for the product details of the listed EpiIds under one CoyId.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.ModelBase.Item
{
    [DataContract]
    public class EntProductDetailsRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public List<string> EpiIds { get; set; }
    }
}
