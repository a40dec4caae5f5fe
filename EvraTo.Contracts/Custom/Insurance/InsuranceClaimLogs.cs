/*
 * Log entry for a claim, holding an optional timestamp, an event text and who made it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Insurance
{
    [DataContract]
    public class InsuranceClaimLogs
    {
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public string By { get; set; }
    }
}
