/*
 * Request contract with a master system area id and a system area id, both strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetSystemAreaListForTreeRequest
    {
        [DataMember]
        public string MasterSystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
    }
}
