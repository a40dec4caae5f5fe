/*
 * Names one failed record at one site by its table and its primary-key value, the key carried as a
 * string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReflagFailedRecordRequest
    {
        [DataMember]
        public string PrimaryKeyValue { get; set; }
        [DataMember]
        public int SiteId { get; set; }
        [DataMember]
        public string TableName { get; set; }
    }
}
