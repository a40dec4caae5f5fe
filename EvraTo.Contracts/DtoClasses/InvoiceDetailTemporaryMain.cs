/*
 * Carries one invoice detail line, keyed by InvoiceId and LineNumber plus two Guids. It combines
 * the line's account, currency and tax code with amounts held in several currencies and a set of
 * auxiliary values, most of which pair with a nullable Is... flag. The nested
 * ApplicableAccountAuxiliaries object is serialized as part of the same graph, so its type must
 * also be serializable by DataContractSerializer. Nothing here computes or validates amounts;
 * every value is stored as sent.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InvoiceDetailTemporaryMain
    {
        [DataMember]
        public ApplicableAccountAuxiliaries ApplicableAccountAuxiliaries { get; set; }
        [DataMember]
        public string ItemReference { get; set; }
        [DataMember]
        public string ItemDescription { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public int Attribute { get; set; }
        /// <summary>
        /// The Is... flags are bool?, so each has three states. The class does not tie a flag to
        /// its Auxiliary... value, so for example IsVessel true with AuxiliaryVessel null is
        /// accepted.
        /// </summary>
        [DataMember]
        public bool? IsAux7 { get; set; }
        [DataMember]
        public bool? IsAux8 { get; set; }
        [DataMember]
        public bool? IsAux9 { get; set; }
        [DataMember]
        public bool? IsDepartment { get; set; }
        [DataMember]
        public bool? IsEmployee { get; set; }
        [DataMember]
        public bool? IsExpense { get; set; }
        [DataMember]
        public bool? IsGroup { get; set; }
        [DataMember]
        public bool? IsProject { get; set; }
        [DataMember]
        public bool? IsVessel { get; set; }
        [DataMember]
        public string UnitOfMeasure { get; set; }
        [DataMember]
        public string AuxiliaryGeneral1 { get; set; }
        [DataMember]
        public string AuxiliaryGeneral2 { get; set; }
        [DataMember]
        public string AuxiliaryGeneral3 { get; set; }
        [DataMember]
        public string AuxiliaryHfmc1 { get; set; }
        [DataMember]
        public string AuxiliaryHfmc3 { get; set; }
        [DataMember]
        public string AuxiliaryNationality { get; set; }
        [DataMember]
        public string AuxiliaryRank { get; set; }
        [DataMember]
        public string AuxiliarySeasonal { get; set; }
        [DataMember]
        public string AuxiliaryShortCode { get; set; }
        [DataMember]
        public string AuxiliaryVessel { get; set; }
        [DataMember]
        public string AuxiliaryVesselAux { get; set; }
        [DataMember]
        public DateTime? Date { get; set; }
        /// <summary>
        /// MultipliedBy and Rate are decimal? while Quantity is double?, so combining them needs an
        /// explicit conversion. In lifted arithmetic, any null operand makes the whole result null;
        /// for example 3m * (decimal?)null is null.
        /// </summary>
        [DataMember]
        public decimal? MultipliedBy { get; set; }
        [DataMember]
        public double? Quantity { get; set; }
        [DataMember]
        public decimal? Rate { get; set; }
        [DataMember]
        public bool? IsAuxHfmc1 { get; set; }
        [DataMember]
        public bool? IsAuxHfmc3 { get; set; }
        /// <summary>
        /// DiscountPercentage and DiscountAmount are separate fields, and nothing here derives one
        /// from the other or from Amount.
        /// </summary>
        [DataMember]
        public decimal? DiscountPercentage { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public decimal? DiscountAmount { get; set; }
        /// <summary>
        /// HeaderCurrencyAmount, AmountInEuro, AmountInUsd and BaseAmount are independent stored
        /// values. The class holds no conversion rate, so changing one does not recompute the
        /// others.
        /// </summary>
        [DataMember]
        public decimal? HeaderCurrencyAmount { get; set; }
        [DataMember]
        public string TaxCode { get; set; }
        [DataMember]
        public decimal? AmountInEuro { get; set; }
        [DataMember]
        public decimal? AmountInUsd { get; set; }
        [DataMember]
        public decimal? BaseAmount { get; set; }
        /// <summary>
        /// GoodsOrServicesIndicator and AuxiliaryVatable are byte?, so each is null or a value from
        /// 0 to 255.
        /// </summary>
        [DataMember]
        public byte? GoodsOrServicesIndicator { get; set; }
        /// <summary>
        /// LineNumber is a non-nullable int and arrives as 0 when it is omitted.
        /// </summary>
        [DataMember]
        public int LineNumber { get; set; }
        [DataMember]
        public decimal? TaxAmount { get; set; }
        /// <summary>
        /// IsCurrencyReadOnly is a plain bool, so a sender that omits it yields false.
        /// </summary>
        [DataMember]
        public bool IsCurrencyReadOnly { get; set; }
        [DataMember]
        public byte? AuxiliaryVatable { get; set; }
        [DataMember]
        public string GLTransactionRecoveryDetailId { get; set; }
        [DataMember]
        public string GeneralLedgerTransactionId { get; set; }
        [DataMember]
        public string HBI_ID { get; set; }
        [DataMember]
        public string InvoiceDetailRechargeId { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public bool? IsAuxGeneral1 { get; set; }
        [DataMember]
        public bool? IsAuxGeneral3 { get; set; }
        [DataMember]
        public bool? IsAuxNationality { get; set; }
        [DataMember]
        public bool? IsAuxRank { get; set; }
        [DataMember]
        public bool? IsAuxSeasonal { get; set; }
        [DataMember]
        public bool? IsAuxVessel { get; set; }
        /// <summary>
        /// Rowguid and InvoiceDetailRowguid are two separate non-nullable Guids. Neither has a null
        /// state that could mark it as unset.
        /// </summary>
        [DataMember]
        public Guid Rowguid { get; set; }
        [DataMember]
        public string AuxiliaryClaims { get; set; }
        [DataMember]
        public Guid InvoiceDetailRowguid { get; set; }
        [DataMember]
        public bool? IsAuxClaims { get; set; }
    }
}
