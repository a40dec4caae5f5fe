/*
 * Status update for failed records: one status id, a direction string and a user, paired with a
 * list of table and primary-key entries that may be null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class UpdateFailedRecordInfo
    {
        [DataMember]
        public int FailedRecordStatusId { get; set; }
        [DataMember]
        public string IsINOrOut { get; set; }
        [DataMember]
        public List<FailedRecordTableAndPkInfo> TableAndPkInfo { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}
