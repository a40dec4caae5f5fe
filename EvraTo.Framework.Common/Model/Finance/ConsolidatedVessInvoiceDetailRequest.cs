/*
 * Describes one invoice detail line: an account, a tax code, a currency, quantity, rate, discount
 * and a set of amount columns, with each amount a nullable decimal. It is the element type of
 * ConsolidatedVessInvoiceHeaderRequest.ConsolidatedVessInvoiceDetailTemporaries, and it has the
 * same 24 members and types as ConsolidatedVessInvoiceDetailResponse.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ConsolidatedVessInvoiceDetailRequest
    {
        [DataMember]
        public string AccountId { get; set; }
        /// <summary>
        /// Attribute and Invline are plain ints, so a missing value reads as 0 and cannot be told
        /// apart from an explicit 0.
        /// </summary>
        [DataMember]
        public int Attribute { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public decimal? DiscountAmount { get; set; }
        /// <summary>
        /// DiscountAmount and DiscountPercentage are separate nullable members, and nothing in this
        /// class ties one to the other.
        /// </summary>
        [DataMember]
        public decimal? DiscountPercentage { get; set; }
        [DataMember]
        public string IndCoyId { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public string InvId { get; set; }
        [DataMember]
        public int Invline { get; set; }
        [DataMember]
        public decimal? LineItemBase { get; set; }
        [DataMember]
        public DateTime? LineItemDate { get; set; }
        [DataMember]
        public string LineItemDesc { get; set; }
        [DataMember]
        public decimal? LineItemEur { get; set; }
        [DataMember]
        public decimal? LineItemHcur { get; set; }
        [DataMember]
        public decimal? LineItemLocal { get; set; }
        /// <summary>
        /// The quantity is a double, while every amount and rate is a decimal, so arithmetic that
        /// mixes them needs an explicit conversion.
        /// </summary>
        [DataMember]
        public double? LineItemQty { get; set; }
        [DataMember]
        public decimal? LineItemRate { get; set; }
        [DataMember]
        public string LineItemRef { get; set; }
        [DataMember]
        public decimal? LineItemTotal { get; set; }
        [DataMember]
        public string LineItemUom { get; set; }
        [DataMember]
        public decimal? LineItemUsd { get; set; }
        [DataMember]
        public decimal? MultipliedBy { get; set; }
        [DataMember]
        public decimal? TaxAmount { get; set; }
        [DataMember]
        public string TaxCode { get; set; }
    }
}
