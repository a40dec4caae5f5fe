/*
 * Request for the comparator invoices of one accounting company. FetchDisputed reads as false when
 * omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class LandingEntityComparatorInvoiceRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public bool FetchDisputed { get; set; }
    }
}
