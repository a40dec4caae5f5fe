/*
 * Row for an unrecorded asset line. It holds order, voucher, supplier, account and description,
 * text, currency, and original and base amounts. It also gives status, post date, several ids,
 * useful life, and linked document and journal details. Amount and BaseAmount are nullable, so a
 * missing amount stays null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class UnrecordedAssetsResponse
    {
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string VoucherId { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public decimal? BaseAmount { get; set; }
        /// <summary>
        /// Status is a plain int, not an enum; this class defines no codes for it, and it reads 0
        /// when absent.
        /// </summary>
        [DataMember]
        public int Status { get; set; }
        [DataMember]
        public DateTime? PostDate { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string GltId { get; set; }
        [DataMember]
        public int? UsefulLifeInMonths { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        /// <summary>
        /// DocumentCount is non-nullable here and reads 0 when absent, unlike the nullable
        /// DocumentCount in FixedAssetsHeaderResponse.
        /// </summary>
        [DataMember]
        public int DocumentCount { get; set; }
        [DataMember]
        public string JrnType { get; set; }
        [DataMember]
        public string DocumentEttId { get; set; }
    }
}
