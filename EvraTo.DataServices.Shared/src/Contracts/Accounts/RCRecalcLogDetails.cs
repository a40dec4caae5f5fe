/*
 * A log record with two non-nullable timestamps, a description, a user name and a role, each a
 * DataMember carried by DataContractSerializer under its property name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class RCRecalcLogDetails
    {
        [DataMember]
        public DateTime UTCDateTIme { get; set; }

        [DataMember]
        public DateTime LocalDateTIme { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Role { get; set; }
    }
}
