/*
 * One result of a BSP duplicate check: a reference number, an optional amount and an invoice
 * count.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class BSPDuplicateCheckResponse
    {
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public int NumberOfInvoices { get; set; }
    }
}
