/*
 * Carries what is needed to add an unrecorded asset in one request. This covers voucher and
 * account posting fields, amount and post date, company identifiers, asset and line descriptions,
 * quantity, depreciation settings and the received date. Every value-typed member except
 * IsForLedger is nullable, so a caller can leave it unset. IsForLedger is a plain bool and
 * defaults to false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AddUnrecordedAssetRequest
    {
        [DataMember]
        public string VoucherId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public DateTime? PostDate { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string AssetDescription { get; set; }
        [DataMember]
        public string AssetLineDescription { get; set; }
        [DataMember]
        public int? Quantity { get; set; }
        [DataMember]
        public decimal? DepreciationAmount { get; set; }
        [DataMember]
        public string FacId { get; set; }
        [DataMember]
        public string FasId { get; set; }
        [DataMember]
        public string FapId { get; set; }
        /// <summary>
        /// Useful life is given in whole months; null leaves it unspecified.
        /// </summary>
        [DataMember]
        public int? FahUsefulLifeInMonths { get; set; }
        [DataMember]
        public string GltId { get; set; }
        [DataMember]
        public DateTime? DepreciationStartDate { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public string FahId { get; set; }
        [DataMember]
        public bool IsForLedger { get; set; }
    }
}
