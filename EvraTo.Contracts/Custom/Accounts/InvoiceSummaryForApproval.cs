/*
 * Per-accounting-company approval summary: the company, vessel and fleet names and ids, and a set
 * of integer counts for different invoice groups. Every count is a stored value rather than a
 * computed one, and defaults to 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceSummaryForApproval
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// The counts are independent fields; nothing here makes them add up to InvoiceCount.
        /// </summary>
        [DataMember]
        public int DisputeInvoiceCount { get; set; }
        [DataMember]
        public int InvoiceCount { get; set; }
        /// <summary>
        /// The property name, spelling included, is the serialized element name; correcting it
        /// would change the contract.
        /// </summary>
        [DataMember]
        public int NonCodedAcountCount { get; set; }
        [DataMember]
        public int ThreeMonthsOlderInvoiceCount { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public int GroupCount { get; set; }
        [DataMember]
        public int DraftCount { get; set; }
        [DataMember]
        public int CommitmentCount { get; set; }
        [DataMember]
        public int AdvancesCount { get; set; }
        [DataMember]
        public int AgentInvoiceCount { get; set; }
        [DataMember]
        public int ComparatorCount { get; set; }
    }
}
