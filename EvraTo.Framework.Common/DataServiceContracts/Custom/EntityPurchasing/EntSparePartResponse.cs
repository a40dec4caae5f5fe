/*
 * Describes one spare part line with its pricing, quantities, the order line it belongs to, and
 * its account coding. AuxiliaryDetail comes from the shared Accounts contracts and must itself
 * serialize for this class to serialize. All money fields are nullable decimals, so a missing
 * price stays null, and C# arithmetic on a null decimal? yields null.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntSparePartResponse
    {
        [DataMember]
        public string EntityInventoryName { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public int? AllocatedQuantity { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public decimal? DiscountPercent { get; set; }
        [DataMember]
        public decimal? LastPurchaseCost { get; set; }
        [DataMember]
        public decimal? LastSalesCost { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        [DataMember]
        public string OrderLineId { get; set; }
        [DataMember]
        public int? QuantityEnquired { get; set; }
        [DataMember]
        public int? RemainingOnBoard { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public decimal? UnitPrice { get; set; }
        [DataMember]
        public string AccDescription { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public AuxiliaryDetail AuxiliaryDetail { get; set; }
        [DataMember]
        public int? OrderLineNumber { get; set; }
        /// <summary>
        /// TotalCost is a separate member; nothing in this class computes it from UnitPrice,
        /// QuantityEnquired or DiscountPercent.
        /// </summary>
        [DataMember]
        public decimal? TotalCost { get; set; }
    }
}
