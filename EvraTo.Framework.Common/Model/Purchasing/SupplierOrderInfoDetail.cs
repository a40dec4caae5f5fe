/*
 * Describes one supplier's order information as a data contract. It holds Rsp-prefixed dates,
 * costs, counters and flags, then base, local and converted amounts, a company id and a nested
 * CompanyInfoDetail. The class holds values only and derives none of them from the others.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SupplierOrderInfoDetail
    {
        [DataMember]
        public DateTime? RspAckNotesDate { get; set; }
        [DataMember]
        public DateTime? RspDateEnqReceived { get; set; }
        [DataMember]
        public DateTime? RspDateEnqResp { get; set; }
        [DataMember]
        public DateTime? RspDateEnqSent { get; set; }
        [DataMember]
        public DateTime? RspDateEnquiryChased { get; set; }
        [DataMember]
        public DateTime? RspDateFreightChased { get; set; }
        [DataMember]
        public DateTime? RspDateInvoiceChased { get; set; }
        [DataMember]
        public DateTime? RspDateOrderChased { get; set; }
        [DataMember]
        public DateTime? RspDateOrdered { get; set; }
        [DataMember]
        public decimal? RspDiscount { get; set; }
        /// <summary>
        /// RspExpired, RspFull, RspOrderDeleted and RspOrdered are nullable ints rather than bools,
        /// so their type permits values other than 0 and 1.
        /// </summary>
        [DataMember]
        public int? RspExpired { get; set; }
        [DataMember]
        public int? RspExWorks { get; set; }
        [DataMember]
        public decimal? RspFreightCost { get; set; }
        [DataMember]
        public int? RspFull { get; set; }
        [DataMember]
        public bool? RspHazard { get; set; }
        /// <summary>
        /// RspIsLinked, RspIsPreferred and RspSendMail are nullable bytes, while the other flags
        /// are nullable bools. Keep each type when mapping, because their serialized forms differ.
        /// </summary>
        [DataMember]
        public byte? RspIsLinked { get; set; }
        [DataMember]
        public byte? RspIsPreferred { get; set; }
        [DataMember]
        public bool? RspIsProformaRequested { get; set; }
        [DataMember]
        public bool? RspMarketPlace { get; set; }
        [DataMember]
        public int? RspOrderDeleted { get; set; }
        [DataMember]
        public int? RspOrdered { get; set; }
        [DataMember]
        public DateTime? RspOrderValidTill { get; set; }
        [DataMember]
        public decimal? RspPackagingCost { get; set; }
        [DataMember]
        public byte? RspSendMail { get; set; }
        [DataMember]
        public int? RspSolcount { get; set; }
        /// <summary>
        /// This member is qualified with global::, so the type resolves from the root namespace
        /// whatever names exist nearby. Because it is nullable, an absent status stays null.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? RspStatus { get; set; }
        [DataMember]
        public decimal? RspTotalCost { get; set; }
        /// <summary>
        /// Unlike the other Rsp dates, RspUpdatedOn is not nullable, so an unset value serializes
        /// as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime RspUpdatedOn { get; set; }
        /// <summary>
        /// The amount members from here on are non-nullable decimals that default to 0. Discounted
        /// and converted totals are not computed here, so whoever fills this object must set them.
        /// </summary>
        [DataMember]
        public decimal BaseAmount { get; set; }
        [DataMember]
        public decimal LocalFreight { get; set; }
        [DataMember]
        public decimal LocalTotal { get; set; }
        [DataMember]
        public decimal LocalTotalWithDiscount { get; set; }
        [DataMember]
        public decimal ConvertedTotalWithDiscount { get; set; }
        [DataMember]
        public decimal ConvertedFreight { get; set; }
        [DataMember]
        public decimal ConvertedPackaging { get; set; }
        /// <summary>
        /// CmpId and Company are independent members, and setting one does not populate the other.
        /// </summary>
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public CompanyInfoDetail Company { get; set; }
    }
}
