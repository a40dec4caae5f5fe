/*
 * Request contract that filters by category id and type id, both plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetMappedSystemAreaListRequest
    {
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
    }
}
