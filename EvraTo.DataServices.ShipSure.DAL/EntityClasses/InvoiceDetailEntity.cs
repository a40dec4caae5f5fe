/*
 * LLBLGen Pro entity for one invoice line. It carries the line amount in several currencies, tax
 * and analysis codes, recharge and advance data, audit fields, and navigations to account, header,
 * tax code and currency.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.DataServices.ShipSure.DAL.EntityClasses
{
    public class InvoiceDetailEntity : EntityBase2
    {
        /// <summary>
        /// Nullable amount; null means no recovery total, which differs from 0.
        /// </summary>
        public decimal? RecoveryTotal { get; set; }
        public string AdvanceIndId { get; set; }
        public string AdvanceVoucherNo { get; set; }
        public bool IsCreditLine { get; set; }
        public decimal? AdvDetailLineAmountCurr { get; set; }
        public string AdvInvoiceNumber { get; set; }
        public string GltId { get; set; }
        /// <summary>
        /// Goods totals come in four variants: transaction currency, base, USD and euro.
        /// </summary>
        public decimal? TotalGoodsAmtCurr { get; set; }
        public decimal? TotalGoodsAmtBase { get; set; }
        public decimal? TotalGoodsAmtUsd { get; set; }
        public decimal? TotalGoodsAmtEuro { get; set; }
        public string AccId { get; set; }
        public int? Attribute { get; set; }
        public string AuoShortCode { get; set; }
        public string CoyId { get; set; }
        public string CurId { get; set; }
        public string FahId { get; set; }
        public string FarId { get; set; }
        /// <summary>
        /// The line amount comes in six variants (base, transaction currency, euro, group currency,
        /// local and USD), each nullable and set independently; nothing here derives one from
        /// another.
        /// </summary>
        public decimal? IndAmountBase { get; set; }
        public decimal? IndAmountCurr { get; set; }
        public decimal? IndAmountEuro { get; set; }
        public decimal? IndAmountGrpCurr { get; set; }
        public decimal? IndAmountLocal { get; set; }
        public decimal? IndAmountUsd { get; set; }
        public string IndAuxGen1 { get; set; }
        public string IndAuxgen2 { get; set; }
        public string IndAuxgen3 { get; set; }
        public string IndAuxVessel { get; set; }
        public string IndClaims { get; set; }
        /// <summary>
        /// Nullable bool flags here have three states: true, false or unset.
        /// </summary>
        public bool? IndExcludeFromFixedasset { get; set; }
        public byte? IndGoodsOrServicesIndicator { get; set; }
        public bool? IndHasRecoveryLines { get; set; }
        public string IndHfmc1 { get; set; }
        public string IndHfmc3 { get; set; }
        public string IndId { get; set; }
        public string IndLineCoyId { get; set; }
        public string IndNationality { get; set; }
        public string IndPoaccType { get; set; }
        public string IndRank { get; set; }
        public string IndRechargeCode { get; set; }
        public string IndRechargeType { get; set; }
        /// <summary>
        /// Non-nullable, so an unset record number reads as 0.
        /// </summary>
        public int IndRecNo { get; set; }
        public string IndRef { get; set; }
        public string IndSeasonal { get; set; }
        public decimal? IndTaxAmount { get; set; }
        public string IndTaxCode { get; set; }
        public string IndText1 { get; set; }
        public string IndText2 { get; set; }
        public string IndUpdatedBy { get; set; }
        /// <summary>
        /// Non-nullable; an unset update time reads as DateTime.MinValue.
        /// </summary>
        public DateTime IndUpdatedOn { get; set; }
        public byte? IndVatable { get; set; }
        public string IndVessel { get; set; }
        public string IndVoyCode { get; set; }
        public string InhVoucher { get; set; }
        public Guid Rowguid { get; set; }
        /// <summary>
        /// Navigations are null unless loaded; AccId and CurId hold the keys.
        /// </summary>
        public AccountMasterEntity AccountMaster { get; set; }
        public InvoiceHeaderEntity InvoiceHeader { get; set; }
        public TaxCodeEntity TaxCode { get; set; }
        public CurrencyEntity Currency { get; set; }
        /// <summary>
        /// Defaults to false unless set.
        /// </summary>
        public bool ByPassAutoAuditing { get; set; }
    }
}
