/*
 * Request data contract pairing a CoyId with a list of StatusIds, which is null when none is sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class EntityProjectDetailsRequest
    {
        [DataMember]
        public List<string> StatusIds { get; set; }
        [DataMember]
        public string CoyId { get; set; }
    }
}
