/*
 * Describes one seafarer recovery line returned to callers. It combines account and auxiliary
 * short codes, invoice and document references, crew identity, amount, currency and dates, and
 * processing and validation flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class EntSeafarerRecoveriesDetailsResponse
    {
        /// <summary>
        /// No DataMember here sets an Order, so DataContractSerializer writes these members in
        /// alphabetical order, not in the order they are declared.
        /// </summary>
        [DataMember]
        public string Account { get; set; }
        [DataMember]
        public string RecoveryAction { get; set; }
        [DataMember]
        public string EntityVesselShortCode { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string Aux7ShortCode { get; set; }
        [DataMember]
        public string Aux8ShortCode { get; set; }
        [DataMember]
        public string Aux9ShortCode { get; set; }
        [DataMember]
        public string ExpenseShortCode { get; set; }
        [DataMember]
        public string GroupShortCode { get; set; }
        [DataMember]
        public string Hfmc1ShortCode { get; set; }
        [DataMember]
        public string Hfmc3ShortCode { get; set; }
        [DataMember]
        public string InvLineId { get; set; }
        [DataMember]
        public string SeafarerRecoveryId { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string EmployeeShortCode { get; set; }
        [DataMember]
        public string InvCoyId { get; set; }
        [DataMember]
        public string InvVoucher { get; set; }
        [DataMember]
        public string InvHeaderId { get; set; }
        [DataMember]
        public string AccDesc { get; set; }
        /// <summary>
        /// InvoiceStatus and ProcessingStatus are untyped nullable ints. Any integer passes through
        /// serialization unchecked, and an absent value arrives as null.
        /// </summary>
        [DataMember]
        public int? InvoiceStatus { get; set; }
        /// <summary>
        /// The nullable flags IsOnboard, IsUsedInAutoConsume, IsOBValidated and
        /// HasPotentialDuplicates can tell null apart from false, unlike a plain bool.
        /// </summary>
        [DataMember]
        public bool? IsOnboard { get; set; }
        [DataMember]
        public bool? IsUsedInAutoConsume { get; set; }
        [DataMember]
        public string ProjectShortCode { get; set; }
        [DataMember]
        public string RecoveryCompanyId { get; set; }
        [DataMember]
        public string RecoveryCoyId { get; set; }
        [DataMember]
        public string SeafarerFirstName { get; set; }
        [DataMember]
        public string SeafarerLastName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string AuxVesselDesc { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewMovementId { get; set; }
        /// <summary>
        /// CrewPCN keeps its capitals in the serialized member name, because DataMember uses the
        /// property name as written unless a Name is given.
        /// </summary>
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public bool? IsOBValidated { get; set; }
        [DataMember]
        public int? ProcessingStatus { get; set; }
        [DataMember]
        public string RecoveryCompany { get; set; }
        /// <summary>
        /// InvoiceDate and ServiceDate are nullable, so a missing date arrives as null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        /// <summary>
        /// Amount is a nullable decimal. The Currency string further down travels as a separate
        /// member.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }
        /// <summary>
        /// AuxCount is carried alongside the individual auxiliary short codes, but nothing here
        /// ties its value to how many of them are filled.
        /// </summary>
        [DataMember]
        public int? AuxCount { get; set; }
        [DataMember]
        public DateTime? ServiceDate { get; set; }
        [DataMember]
        public bool? HasPotentialDuplicates { get; set; }
        [DataMember]
        public string RecoveryType { get; set; }
        [DataMember]
        public string InvDocumentId { get; set; }
        [DataMember]
        public string CloudDocumentId { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public string Auxiliary { get; set; }
    }
}
