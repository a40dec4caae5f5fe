/*
 * Data contract describing one allotment with its bank details, amount, approval stamp and account
 * flags; each member is serialized under its property name and nullable members travel as null
 * when unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewAllotmentDetails
    {
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string AlloteeName { get; set; }
        [DataMember]
        public string AllotmentId { get; set; }
        /// <summary>
        /// Single-precision float holding about seven significant digits; for example 16777217 is
        /// stored as 16777216. Null means no amount was given.
        /// </summary>
        [DataMember]
        public float? Amount { get; set; }
        [DataMember]
        public string AmountApprovedBy { get; set; }
        [DataMember]
        public string AmountApprovedByName { get; set; }
        [DataMember]
        public DateTime? AmountApprovedOn { get; set; }
        [DataMember]
        public string BankAddress { get; set; }
        [DataMember]
        public string BankBranch { get; set; }
        [DataMember]
        public string BankCity { get; set; }
        /// <summary>
        /// BankCodeType1 and BankCodeType2 are nullable ints, so zero and unset are distinct values
        /// on the wire.
        /// </summary>
        [DataMember]
        public int? BankCodeType1 { get; set; }
        [DataMember]
        public int? BankCodeType2 { get; set; }
        [DataMember]
        public string BankIBANCode { get; set; }
        [DataMember]
        public string BankId { get; set; }
        [DataMember]
        public string BankName { get; set; }
        [DataMember]
        public string BankPostalCode { get; set; }
        [DataMember]
        public string BankShortCode { get; set; }
        [DataMember]
        public string CalAccountCurrency { get; set; }
        [DataMember]
        public string CorrespondentInstructions { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewNOKId { get; set; }
        [DataMember]
        public string CurrencyCode { get; set; }
        /// <summary>
        /// Nullable, so a missing priority is null rather than 0.
        /// </summary>
        [DataMember]
        public int? DeductionPriority { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ForwardInstructions { get; set; }
        /// <summary>
        /// IsActive and IsFixedAllotment are plain bools that default to false, while
        /// IsExpenseAccount and IsSalaryAccount are nullable and can also be left unset.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool? IsExpenseAccount { get; set; }
        [DataMember]
        public bool IsFixedAllotment { get; set; }
        [DataMember]
        public bool? IsSalaryAccount { get; set; }
    }
}
