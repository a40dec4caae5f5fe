/*
 * Pairs an account id and description with a Cmh account id and description, plus a Posting
 * string, as one serializable row. Each member is a string and is null when not set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class OperatingChartAccountDetails
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public string Posting { get; set; }
        [DataMember]
        public string CmhAccountId { get; set; }
        [DataMember]
        public string CmhAccountDescription { get; set; }
    }
}
