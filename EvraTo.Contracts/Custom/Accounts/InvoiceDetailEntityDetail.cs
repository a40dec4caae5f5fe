/*
 * Serializable full record of one invoice detail line, holding amounts in several currencies,
 * account and currency objects, recharge, tax, advance and goods-total fields, update stamps and a
 * collection of recharge entities. Unlike InvoiceDetailEditEntityResponse, it nests AccountMaster
 * and Currency objects and the recharge entity collection instead of recovery lists.
 * CopyToNewEntity gives callers a second instance to change, but the copy is shallow, so the
 * nested objects and the recharge collection stay shared between the two instances.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceDetailEntityDetail
    {
        [DataMember]
        public decimal? IndAmountCurr { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string IndNationality { get; set; }
        [DataMember]
        public string IndRank { get; set; }
        [DataMember]
        public int IndRecNo { get; set; }
        [DataMember]
        public string IndSeasonal { get; set; }
        [DataMember]
        public string IndText1 { get; set; }
        [DataMember]
        public string AuoShortCode { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string IndAuxVessel { get; set; }
        [DataMember]
        public string IndClaims { get; set; }
        [DataMember]
        public AccountMasterEntityDetail AccountMaster { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public decimal? IndAmountBase { get; set; }
        [DataMember]
        public decimal? IndAmountEuro { get; set; }
        [DataMember]
        public decimal? IndAmountGrpCurr { get; set; }
        [DataMember]
        public decimal? IndAmountLocal { get; set; }
        [DataMember]
        public decimal? IndAmountUsd { get; set; }
        [DataMember]
        public string IndAuxGen1 { get; set; }
        [DataMember]
        public string IndAuxgen2 { get; set; }
        [DataMember]
        public string IndAuxgen3 { get; set; }
        [DataMember]
        public string IndVessel { get; set; }
        [DataMember]
        public string InhVoucher { get; set; }
        [DataMember]
        public CurrencyEntityDetail Currency { get; set; }
        [DataMember]
        public string FahId { get; set; }
        [DataMember]
        public string FarId { get; set; }
        /// <summary>
        /// A nullable byte here, while InvoiceDetailEditEntityResponse uses an int for the same
        /// name, so moving a value between them must keep it within 0 to 255.
        /// </summary>
        [DataMember]
        public byte? IndGoodsOrServicesIndicator { get; set; }
        [DataMember]
        public bool? IndHasRecoveryLines { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public string IndPoaccType { get; set; }
        [DataMember]
        public string IndRechargeCode { get; set; }
        [DataMember]
        public string IndRechargeType { get; set; }
        [DataMember]
        public string IndRef { get; set; }
        [DataMember]
        public decimal? IndTaxAmount { get; set; }
        [DataMember]
        public string IndTaxCode { get; set; }
        [DataMember]
        public string IndText2 { get; set; }
        [DataMember]
        public byte? IndVatable { get; set; }
        [DataMember]
        public string IndVoyCode { get; set; }
        [DataMember]
        public decimal? AdvDetailLineAmountCurr { get; set; }
        [DataMember]
        public string AdvanceIndId { get; set; }
        [DataMember]
        public string AdvanceVoucherNo { get; set; }
        [DataMember]
        public string IndLineCoyId { get; set; }
        [DataMember]
        public bool IsAccountCodeEditable { get; set; }
        /// <summary>
        /// IsCreditLine, IsNew, IsAccountCodeEditable and ByPassAutoAuditing are plain bools and
        /// are false when not set.
        /// </summary>
        [DataMember]
        public bool IsCreditLine { get; set; }
        [DataMember]
        public bool IsNew { get; set; }
        [DataMember]
        public int? Attribute { get; set; }
        [DataMember]
        public bool? IndExcludeFromFixedasset { get; set; }
        [DataMember]
        public string IndHfmc1 { get; set; }
        [DataMember]
        public string IndHfmc3 { get; set; }
        [DataMember]
        public string IndUpdatedBy { get; set; }
        /// <summary>
        /// IndUpdatedOn is a non-nullable DateTime, so an unset value is DateTime.MinValue rather
        /// than null.
        /// </summary>
        [DataMember]
        public DateTime IndUpdatedOn { get; set; }
        [DataMember]
        public decimal? RecoveryTotal { get; set; }
        [DataMember]
        public string AdvInvoiceNumber { get; set; }
        [DataMember]
        public string GltId { get; set; }
        [DataMember]
        public decimal? TotalGoodsAmtCurr { get; set; }
        [DataMember]
        public decimal? TotalGoodsAmtBase { get; set; }
        [DataMember]
        public decimal? TotalGoodsAmtUsd { get; set; }
        [DataMember]
        public decimal? TotalGoodsAmtEuro { get; set; }
        [DataMember]
        public bool ByPassAutoAuditing { get; set; }
        /// <summary>
        /// The initializer gives an instance created with new an empty collection rather than null.
        /// When the object is read by DataContractSerializer, which skips constructors and
        /// initializers, the collection holds only what the payload carried and is null if the
        /// payload carried none.
        /// </summary>
        [DataMember]
        public EvraTo.DataServices.ShipSure.DAL.HelperClasses.EntityCollection<EvraTo.DataServices.ShipSure.DAL.EntityClasses.InvoiceDetailRechargeEntity> InvoiceDetailRecharges { get; set; } = new EvraTo.DataServices.ShipSure.DAL.HelperClasses.EntityCollection<EvraTo.DataServices.ShipSure.DAL.EntityClasses.InvoiceDetailRechargeEntity>();

        /// <summary>
        /// Copies the line's values into a new line.
        /// </summary>
        public InvoiceDetailEntityDetail CopyToNewEntity()
        {
            // MemberwiseClone copies every field as it stands. Value fields become independent,
            // but AccountMaster, Currency and InvoiceDetailRecharges refer to the same objects, so
            // adding a recharge through the copy also shows in the original. Assigning a new value
            // to any property of the copy leaves the original unchanged.
            return (InvoiceDetailEntityDetail)MemberwiseClone();
        }
    }
}
