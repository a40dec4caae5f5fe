/*
 * Search criteria by child and parent table id; either one may be left null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class FieldRelationshipsSearchRequest
    {
        [DataMember]
        public int? ChildTableId { get; set; }
        [DataMember]
        public int? ParentTableId { get; set; }
    }
}
