/*
 * Returns one system area row with its id, its name and its parent's id, from which a caller can
 * build a tree.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class SystemAreaTreeResponse
    {
        [DataMember]
        public string ParentSystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
    }
}
