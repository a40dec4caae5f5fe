/*
 * Groups the settings the travel interface reads, as one serializable object. These include header
 * status codes, company ids and origins for purchase, sales and recharge invoices, invoice and
 * credit number ranges, default and special account codes, numbered prefix sets, a PDF folder, an
 * email address, database names and split-revenue options. Every property is a plain auto-property
 * with no defaults or checks. Any rule that links two members therefore lives in the code that
 * fills or reads the object.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class TravelInterfaceSetting
    {
        /// <summary>
        /// The header status members are int?, so an unset status arrives as null and not 0.
        /// </summary>
        [DataMember]
        public int? PurchInvHdrStatus { get; set; }
        [DataMember]
        public int? SalesInvHdrStatus { get; set; }
        /// <summary>
        /// TravelInvoiceFrom/To and TravelCreditFrom/To are independent nullable ints; the class
        /// does not require both ends to be set or From to be no greater than To.
        /// </summary>
        [DataMember]
        public int? TravelInvoiceFrom { get; set; }
        [DataMember]
        public int? TravelInvoiceTo { get; set; }
        [DataMember]
        public int? TravelCreditFrom { get; set; }
        [DataMember]
        public int? TravelCreditTo { get; set; }
        [DataMember]
        public int? RechargeInvHdrStatus { get; set; }
        /// <summary>
        /// TravelDueDate is an int?, not a DateTime, so it holds a number and not a calendar date.
        /// </summary>
        [DataMember]
        public int? TravelDueDate { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// IsTravelCompany is a plain bool, so a payload that omits it deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsTravelCompany { get; set; }
        [DataMember]
        public string PurchInvHdrCoyId { get; set; }
        [DataMember]
        public string PurchInvHdrOrigin { get; set; }
        [DataMember]
        public string SalesInvHdrCoyId { get; set; }
        [DataMember]
        public string SalesInvHdrCmpId { get; set; }
        [DataMember]
        public string SalesInvHdrOrigin { get; set; }
        [DataMember]
        public string TravelCommissionAcc { get; set; }
        [DataMember]
        public string TravelSuspenseAcc { get; set; }
        [DataMember]
        public string TravelExpenseAcc { get; set; }
        [DataMember]
        public string RechargeInvHdrCoyId { get; set; }
        [DataMember]
        public string RechargeInvHdrCmpId { get; set; }
        [DataMember]
        public string RechargeInvHdrOrigin { get; set; }
        [DataMember]
        public string RechargeInvHdrSource { get; set; }
        [DataMember]
        public string RechargeDefaultAccId { get; set; }
        [DataMember]
        public string HFMValidCheckAuxAcc { get; set; }
        [DataMember]
        public string VatDefaultAccId { get; set; }
        [DataMember]
        public string Aux7Default { get; set; }
        /// <summary>
        /// The three numbered Aux8Prefix and Aux8PrefixValue members are six separate strings; the
        /// class does not link a prefix to its value, so the reading code must keep them matched.
        /// </summary>
        [DataMember]
        public string Aux8Prefix1 { get; set; }
        [DataMember]
        public string Aux8PrefixValue1 { get; set; }
        [DataMember]
        public string Aux8Prefix2 { get; set; }
        [DataMember]
        public string Aux8PrefixValue2 { get; set; }
        [DataMember]
        public string Aux8Prefix3 { get; set; }
        [DataMember]
        public string Aux8PrefixValue3 { get; set; }
        [DataMember]
        public string PDFFolder { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string DbServer { get; set; }
        [DataMember]
        public string DbName { get; set; }
        [DataMember]
        public string AccountSubStringV { get; set; }
        [DataMember]
        public string AccountSubStringG { get; set; }
        [DataMember]
        public string RechargeVATAccount { get; set; }
        /// <summary>
        /// The numbered account members here and below, in sets of two, are independent strings;
        /// none of them is required, so each may be null.
        /// </summary>
        [DataMember]
        public string InvoiceDetailAccountToCheck1 { get; set; }
        [DataMember]
        public string InvoiceDetailAccountToCheck2 { get; set; }
        [DataMember]
        public string SpecialAccountCode1 { get; set; }
        [DataMember]
        public string SpecialAccountCode2 { get; set; }
        [DataMember]
        public string HFMC1NA { get; set; }
        [DataMember]
        public string InhTravelRefSubstringC { get; set; }
        [DataMember]
        public string InhAptypeE { get; set; }
        [DataMember]
        public string InhOriginL { get; set; }
        [DataMember]
        public string VATLineDesc { get; set; }
        [DataMember]
        public string SplitAccountCode1 { get; set; }
        [DataMember]
        public string SplitAccountCode2 { get; set; }
        /// <summary>
        /// SplitRevenue is a non-nullable bool, so when it is not supplied it reads as false.
        /// </summary>
        [DataMember]
        public bool SplitRevenue { get; set; }
    }
}
