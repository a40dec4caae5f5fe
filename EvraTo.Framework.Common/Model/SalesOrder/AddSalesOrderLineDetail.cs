/*
 * Describes one sales order line to add as a data contract: account and item identifiers,
 * quantity, unit price, discount, free text and an auxiliary detail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class AddSalesOrderLineDetail
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public decimal? DiscountPercent { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public decimal? Quantity { get; set; }
        [DataMember]
        public string SorText { get; set; }
        [DataMember]
        public decimal? UnitPrice { get; set; }
        [DataMember]
        public string SorId { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryDetail AuxiliaryDetail { get; set; }
        /// <summary>
        /// OrderLineNumber is nullable like the numeric values above, so an unset line number
        /// arrives as null rather than 0.
        /// </summary>
        [DataMember]
        public int? OrderLineNumber { get; set; }
    }
}
