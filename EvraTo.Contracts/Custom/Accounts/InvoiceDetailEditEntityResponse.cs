/*
 * Serializable editable view of one invoice detail line, holding account and chart details,
 * amounts in several currencies, crew and seafarer flags, recharge and tax codes, and recovery
 * lines. It is the element type of InvoiceHeaderEditEntityResponse.InvoiceDetail, so a header edit
 * carries its lines as a list of these. Recovery lines travel in RecoveryDetails, beside
 * DeletedInvoiceDetailRecoveryIds, a separate list of id strings. Both lists are null unless the
 * sender fills them.
 */
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceDetailEditEntityResponse
    {
        /// <summary>
        /// Nullable amounts such as this one may be absent. Non-nullable fields such as IndRecNo
        /// and IndGoodsOrServicesIndicator read as 0 when not sent.
        /// </summary>
        [DataMember]
        public decimal? IndAmountCurr { get; set; }
        [DataMember]
        public ChartDetailEditEntityResponse ChartDetails { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public string IndNationality { get; set; }
        [DataMember]
        public string IndRank { get; set; }
        [DataMember]
        public string IndSeasonal { get; set; }
        [DataMember]
        public string IndText1 { get; set; }
        /// <summary>
        /// IsSeafarerRecoveryConsumed and IsSeafarerRecoveryAvailable are separate bools, each
        /// false by default; nothing here ties one to the other.
        /// </summary>
        [DataMember]
        public bool IsSeafarerRecoveryConsumed { get; set; }
        [DataMember]
        public string AuoShortCode { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CrewServiceTypeDesc { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string IndAuxVessel { get; set; }
        [DataMember]
        public int IndRecNo { get; set; }
        [DataMember]
        public string InhVoucher { get; set; }
        [DataMember]
        public bool IsSeafarerRecoveryAvailable { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public string CrewType { get; set; }
        [DataMember]
        public string IndAuxGen1 { get; set; }
        /// <summary>
        /// IndAuxgen2 and IndAuxgen3 differ in case from IndAuxGen1. Each data member takes its
        /// property name, so renaming any property changes its serialized name.
        /// </summary>
        [DataMember]
        public string IndAuxgen2 { get; set; }
        [DataMember]
        public string IndAuxgen3 { get; set; }
        [DataMember]
        public string IndHfmc1 { get; set; }
        [DataMember]
        public string IndHfmc3 { get; set; }
        [DataMember]
        public string IndVessel { get; set; }
        /// <summary>
        /// Unlike the other flags here, IsIntercompanyFlag is nullable, so it has three states:
        /// true, false and unset.
        /// </summary>
        [DataMember]
        public bool? IsIntercompanyFlag { get; set; }
        [DataMember]
        public bool IsSeafarerExpenseLine { get; set; }
        [DataMember]
        public string IndRef { get; set; }
        [DataMember]
        public string IndPoaccType { get; set; }
        [DataMember]
        public decimal? IndAmountBase { get; set; }
        [DataMember]
        public decimal? IndAmountUsd { get; set; }
        [DataMember]
        public decimal? IndAmountEuro { get; set; }
        [DataMember]
        public string IndText2 { get; set; }
        [DataMember]
        public byte? IndVatable { get; set; }
        [DataMember]
        public string IndVoyCode { get; set; }
        [DataMember]
        public string IndTaxCode { get; set; }
        [DataMember]
        public decimal? IndAmountLocal { get; set; }
        [DataMember]
        public string IndRechargeCode { get; set; }
        [DataMember]
        public string IndRechargeType { get; set; }
        [DataMember]
        public bool? IndHasRecoveryLines { get; set; }
        [DataMember]
        public decimal? RecoveryTotal { get; set; }
        [DataMember]
        public decimal? IndTaxAmount { get; set; }
        /// <summary>
        /// This is an int, while InvoiceDetailEntityDetail stores the same-named field as a
        /// nullable byte, so a value above 255 or below 0 does not fit there.
        /// </summary>
        [DataMember]
        public int IndGoodsOrServicesIndicator { get; set; }
        [DataMember]
        public string CrewServiceTypeId { get; set; }
        [DataMember]
        public int? Attribute { get; set; }
        [DataMember]
        public List<RecoveryEditEntityResponse> RecoveryDetails { get; set; }
        [DataMember]
        public List<string> DeletedInvoiceDetailRecoveryIds { get; set; }
    }
}
