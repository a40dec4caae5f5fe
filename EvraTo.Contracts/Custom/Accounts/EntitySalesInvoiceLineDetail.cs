/*
 * Describes one sales invoice line in detail. It holds a block of Is* boolean flags for group,
 * vessel, numbered and Hfmc auxiliaries, department, employee, expense and project, alongside
 * string members such as Vessel, VesselAux, Hfmc1Aux, Hfmc3Aux and General1 to General3. Amounts
 * are kept in line, base, header, euro and USD currency as nullable decimals, next to quantity,
 * rate, discount and tax fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EntitySalesInvoiceLineDetail
    {
        /// <summary>
        /// Booleans default to false, so any flag a sender leaves out reads as not set after
        /// deserialization.
        /// </summary>
        [DataMember]
        public bool IsGroup { get; set; }
        [DataMember]
        public bool IsVessel { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public bool IsAux7 { get; set; }
        [DataMember]
        public bool IsAux8 { get; set; }
        [DataMember]
        public bool IsAux9 { get; set; }
        [DataMember]
        public bool IsAuxHfmc1 { get; set; }
        [DataMember]
        public bool IsAuxHfmc3 { get; set; }
        [DataMember]
        public bool IsDepartment { get; set; }
        [DataMember]
        public bool IsEmployee { get; set; }
        [DataMember]
        public bool IsExpense { get; set; }
        [DataMember]
        public bool IsProject { get; set; }
        /// <summary>
        /// Each amount is nullable: null means no value was supplied, and callers must keep that
        /// apart from a zero amount.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public decimal? AmountInEuro { get; set; }
        [DataMember]
        public decimal? AmountInUsd { get; set; }
        /// <summary>
        /// Plain int, so an absent value arrives as zero.
        /// </summary>
        [DataMember]
        public int Attribute { get; set; }
        [DataMember]
        public decimal? BaseAmount { get; set; }
        [DataMember]
        public string ChartCurId { get; set; }
        [DataMember]
        public int CurrType { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public decimal? DiscountAmount { get; set; }
        [DataMember]
        public decimal? DiscountPercentage { get; set; }
        [DataMember]
        public string General1 { get; set; }
        [DataMember]
        public string General2 { get; set; }
        [DataMember]
        public string General3 { get; set; }
        /// <summary>
        /// Nullable byte rather than bool, as is Vatable below, so it can carry values other than 0
        /// and 1 as well as null.
        /// </summary>
        [DataMember]
        public byte? GoodsOrServicesIndicator { get; set; }
        [DataMember]
        public decimal? HeaderCurrencyAmount { get; set; }
        [DataMember]
        public string Hfmc1Aux { get; set; }
        [DataMember]
        public string Hfmc3Aux { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public bool IsTaxLine { get; set; }
        [DataMember]
        public string ItemDescription { get; set; }
        [DataMember]
        public string ItemReference { get; set; }
        [DataMember]
        public int LineNumber { get; set; }
        [DataMember]
        public decimal? MultipliedBy { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        /// <summary>
        /// A double, unlike the decimal Rate and amounts beside it.
        /// </summary>
        [DataMember]
        public double? Quantity { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public decimal? Rate { get; set; }
        /// <summary>
        /// Nullable here, whereas EntitySalesInvoiceDetail.RowGUID is a plain Guid, so copying from
        /// this member into that one needs a null check.
        /// </summary>
        [DataMember]
        public Guid? Rowguid { get; set; }
        [DataMember]
        public string Seasonal { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public decimal? TaxAmount { get; set; }
        [DataMember]
        public string TaxCode { get; set; }
        [DataMember]
        public string UnitOfMeasure { get; set; }
        [DataMember]
        public byte? Vatable { get; set; }
        [DataMember]
        public string Vessel { get; set; }
        [DataMember]
        public string VesselAux { get; set; }
    }
}
