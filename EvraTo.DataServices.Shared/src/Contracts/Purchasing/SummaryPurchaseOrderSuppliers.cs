/*
 * Supplier counts for a purchase order summary: a total, plus TACount, TXCount and TRCount, all
 * plain integers that default to zero.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class SummaryPurchaseOrderSuppliers
    {
        [DataMember]
        public int TotalCount { get; set; }

        [DataMember]
        public int TACount { get; set; }

        [DataMember]
        public int TXCount { get; set; }

        [DataMember]
        public int TRCount { get; set; }
    }
}
