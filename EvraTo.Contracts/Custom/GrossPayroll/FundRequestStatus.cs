/*
 * Pairs a status id with its description, both strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class FundRequestStatus
    {
        [DataMember]
        public string FrsId { get; set; }
        [DataMember]
        public string FrsStatusDescription { get; set; }
    }
}
