/*
 * Describes one history entry: an ID, a nullable timestamp, a file name, a short name, a user
 * name, a nullable integer Status and a Reason text, all serialized under their property names.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class MtsInterfaceHistoryResponse
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public DateTime? TimeDate { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string ShortName { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public int? Status { get; set; }
        [DataMember]
        public string Reason { get; set; }
    }
}
