/*
 * A serializable record for one bank account and allotment entry of a crew member. It joins bank
 * identity and address fields, currency, amount, priority and several state flags in a single
 * shape. Every property carries DataMember, so all of them travel, each under its own property
 * name. The serializer does not run constructors or property initializers when it reads, so an
 * initializer added here would not give a default to incoming data.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBCrewBankingDetails
    {
        [DataMember]
        public string AccountCurrency { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string AlloteeName { get; set; }
        [DataMember]
        public string AllotmentId { get; set; }
        /// <summary>
        /// A float, while OBCrewAllotmentExportDetail holds its Amount as decimal?, so moving a
        /// value between the two needs an explicit conversion, and float rounding applies on this
        /// side.
        /// </summary>
        [DataMember]
        public float? Amount { get; set; }
        [DataMember]
        public string BankAddress { get; set; }
        [DataMember]
        public string BankBranch { get; set; }
        [DataMember]
        public string BankCity { get; set; }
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
        public string CorrespondentInstructions { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewNOKId { get; set; }
        [DataMember]
        public string CurrencyCode { get; set; }
        /// <summary>
        /// Nullable int, so "no priority" (null) is kept apart from priority 0.
        /// </summary>
        [DataMember]
        public int? DeductionPriority { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ForwardInstructions { get; set; }
        /// <summary>
        /// IsActive, IsAllotmentDeleted, IsDeleted and IsFixedAllotment are plain bools, so each
        /// reads false when absent from incoming data.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsAllotmentDeleted { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsFixedAllotment { get; set; }
        /// <summary>
        /// This flag and IsSalaryAccount are nullable, so they keep a third "not given" state that
        /// the plain bools above lack.
        /// </summary>
        [DataMember]
        public bool? IsFromHtmlWebApp { get; set; }
        [DataMember]
        public bool? IsSalaryAccount { get; set; }
        [DataMember]
        public string OahId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string TransactionId { get; set; }
        /// <summary>
        /// Not nullable, so an unset value serializes as DateTime.MinValue rather than as nil.
        /// </summary>
        [DataMember]
        public DateTime TransactionMonth { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
