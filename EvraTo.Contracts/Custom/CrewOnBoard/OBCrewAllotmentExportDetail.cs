/*
 * A flat, serializable record for one allotment export row. It gathers crew name and rank fields,
 * beneficiary bank account fields, and transaction amounts, status and dates. It has no behaviour:
 * callers fill it and a DataContract serializer writes every property, because each one carries
 * DataMember. No member sets Name or Order, so each wire name is the property name and members are
 * written alphabetically, not in source order; renaming a property changes the contract, while
 * reordering does not.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBCrewAllotmentExportDetail
    {
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        /// <summary>
        /// Nullable here, while OBCrewPersonalDetail declares SasId as a plain int, so copying
        /// between the two needs a rule for null.
        /// </summary>
        [DataMember]
        public int? SasId { get; set; }
        [DataMember]
        public int? AccountPriority { get; set; }
        [DataMember]
        public decimal? TransactionAmount { get; set; }
        [DataMember]
        public DateTime? SubmittedDate { get; set; }
        /// <summary>
        /// Null stays distinct from false, so a missing value is not read as a "no".
        /// </summary>
        [DataMember]
        public bool? IsAddedBySefarer { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        /// <summary>
        /// Not nullable, so a row deserialized without this member reads 0 and cannot be told from
        /// a real 0.
        /// </summary>
        [DataMember]
        public int RankSequenceNumber { get; set; }
        /// <summary>
        /// Not nullable, so a missing member reads as false.
        /// </summary>
        [DataMember]
        public bool IsFixedAllotment { get; set; }
        [DataMember]
        public string BeneficiaryAccountName { get; set; }
        [DataMember]
        public string BeneficiaryBank { get; set; }
        [DataMember]
        public string BankBranchCode { get; set; }
        [DataMember]
        public string BankSortCode { get; set; }
        [DataMember]
        public string BankBranch { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string TransactionStatus { get; set; }
        [DataMember]
        public string AccountCurrency { get; set; }
    }
}
