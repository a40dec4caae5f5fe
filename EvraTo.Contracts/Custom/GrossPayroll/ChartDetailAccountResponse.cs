/*
 * One account in a chart of accounts tree: id, description, identifier and display name, currency
 * and type. Its place in the tree comes from ParentIdentifier and the nullable Level and sequence.
 * IsSummaryAccount is a plain flag that defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ChartDetailAccountResponse
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public int? AccountSecquence { get; set; }
        [DataMember]
        public string ParentIdentifier { get; set; }
        [DataMember]
        public int? Level { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string AccountType { get; set; }
        [DataMember]
        public string AccountDisplayName { get; set; }
        [DataMember]
        public bool IsSummaryAccount { get; set; }
    }
}
