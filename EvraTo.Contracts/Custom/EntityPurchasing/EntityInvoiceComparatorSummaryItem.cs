/*
 * Holds per-AccountingCompanyId counts as a data contract of plain ints. Every count defaults to 0
 * when it is not sent, and no member enforces a range, so negative values deserialize unchanged.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityInvoiceComparatorSummaryItem
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public int InvoiceCount { get; set; }
        [DataMember]
        public int DisputedInvoiceCount { get; set; }
        [DataMember]
        public int PoLevel1Count { get; set; }
        [DataMember]
        public int PoLevel2Count { get; set; }
        [DataMember]
        public int PoLevel3Count { get; set; }
        [DataMember]
        public int PoLevel4Count { get; set; }
        [DataMember]
        public int PoLevel5Count { get; set; }
    }
}
