/*
 * LLBLGen Pro entity for one recharge line tied to an invoice line, with amounts, codes, line
 * number, new-line marker, quantity and rate, and navigations to account, company, currency,
 * invoice detail and a temporary mapping.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class InvoiceDetailRechargeEntity : EntityBase2
    {
        public AccountMasterEntity AccountMaster { get; set; }
        public string IndNationality { get; set; }
        public string IndRank { get; set; }
        public string IndSeasonal { get; set; }
        public string AuoShortCode { get; set; }
        public string IndAuxVessel { get; set; }
        public string IndClaims { get; set; }
        public string AccId { get; set; }
        public CompanyEntity Company { get; set; }
        public string CurId { get; set; }
        public DateTime? DateEntered { get; set; }
        public string IdrId { get; set; }
        public string IdrRechargeCode { get; set; }
        public string IdrRechargeType { get; set; }
        public string IdrRecoverFromCmpId { get; set; }
        /// <summary>
        /// Unlike InvoiceDetailEntity, these amounts are non-nullable, so an unset amount reads as
        /// 0.
        /// </summary>
        public decimal IndAmountBase { get; set; }
        public decimal IndAmountCurr { get; set; }
        public string IndAuxGen1 { get; set; }
        public string IndAuxgen2 { get; set; }
        public string IndAuxgen3 { get; set; }
        public string IndId { get; set; }
        public string IndPoaccType { get; set; }
        public string IndText2 { get; set; }
        public byte? IndVatable { get; set; }
        public string IndVessel { get; set; }
        /// <summary>
        /// A plain bool defaulting to false; LineNumber defaults to 0.
        /// </summary>
        public bool IsNew { get; set; }
        public int LineNumber { get; set; }
        public string IndHfmc1 { get; set; }
        public string IndHfmc3 { get; set; }
        public string LineItemUom { get; set; }
        public Guid Rowguid { get; set; }
        public InvoiceDetailEntity InvoiceDetail { get; set; }
        public CurrencyEntity Currency { get; set; }
        public InvoiceDetailTemporaryRechargeMappingEntity InvoiceDetailTemporaryRechargeMapping { get; set; }
        public bool ByPassAutoAuditing { get; set; }
        /// <summary>
        /// Quantity is double? while rate is decimal?, so computing quantity times rate needs an
        /// explicit cast, because C# has no implicit conversion between double and decimal; for
        /// example, 2.0 and 10.5m give (decimal)2.0 * 10.5m = 21.0m.
        /// </summary>
        public double? LineItemQty { get; set; }
        public decimal? LineItemRate { get; set; }
    }
}
