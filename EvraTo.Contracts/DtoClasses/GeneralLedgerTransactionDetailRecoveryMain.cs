/*
 * Carries one recovery line of a general-ledger transaction detail: the GlrId and GltId ids, a
 * LineNumber, the account and chart currency settings, amounts in currency and base, the auxiliary
 * analysis codes, and the company, vessel, type and text of the recovery.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class GeneralLedgerTransactionDetailRecoveryMain
    {
        [DataMember]
        public string GlrId { get; set; }
        [DataMember]
        public string AuxNationality { get; set; }
        [DataMember]
        public string AuxRank { get; set; }
        [DataMember]
        public string AuxSeasonal { get; set; }
        /// <summary>
        /// Amounts are decimal, which keeps base-10 values such as 0.10 exactly with no binary
        /// rounding; both read as 0 when missing.
        /// </summary>
        [DataMember]
        public decimal AmountCurrency { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string AuoShortCode { get; set; }
        [DataMember]
        public string AuxVessel { get; set; }
        [DataMember]
        public string ChartCurrId { get; set; }
        [DataMember]
        public string ChartCurrType { get; set; }
        [DataMember]
        public string AuxClaims { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public decimal AmountBase { get; set; }
        [DataMember]
        public string AuxGeneral1 { get; set; }
        [DataMember]
        public string AuxGeneral2 { get; set; }
        [DataMember]
        public string AuxGeneral3 { get; set; }
        /// <summary>
        /// AuxVatable is the only nullable value-type member, so it is null when not sent rather
        /// than 0.
        /// </summary>
        [DataMember]
        public byte? AuxVatable { get; set; }
        [DataMember]
        public string GltHfmc1 { get; set; }
        [DataMember]
        public string GltHfmc3 { get; set; }
        [DataMember]
        public string GltId { get; set; }
        [DataMember]
        public string PoAccountType { get; set; }
        [DataMember]
        public string RecoverFromCmpId { get; set; }
        [DataMember]
        public string RecoveryText { get; set; }
        [DataMember]
        public string RecoveryType { get; set; }
        [DataMember]
        public string Vessel { get; set; }
        [DataMember]
        public string RecoverFromCmpName { get; set; }
        /// <summary>
        /// LineNumber is a plain int and reads as 0 when the element is missing.
        /// </summary>
        [DataMember]
        public int LineNumber { get; set; }
    }
}
