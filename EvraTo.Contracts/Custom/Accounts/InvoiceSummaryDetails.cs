/*
 * Data contract pairing a company name and CmpId with an integer count of invoices, which is 0
 * when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceSummaryDetails
    {
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public int TotalInvoices { get; set; }
    }
}
