/*
 * Carries one bank account's address, identifiers and validation state as a plain data contract
 * with no logic of its own, so it can pass through DataContractSerializer-based services.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    /// <summary>
    /// With DataContract, only members marked DataMember are serialized, so a new property without
    /// that attribute would be silently left out of the serialized form.
    /// </summary>
    [DataContract]
    public class VixBankDetail
    {
        [DataMember]
        public string PostCode { get; set; }
        [DataMember]
        public string Town { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string BankName { get; set; }
        /// <summary>
        /// Because this is a non-nullable bool, a payload that lacks this member deserializes as
        /// false.
        /// </summary>
        [DataMember]
        public bool DefaultBank { get; set; }
        [DataMember]
        public string Beneficiary { get; set; }
        [DataMember]
        public string CurrencyCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Iban { get; set; }
        [DataMember]
        public string SortCode { get; set; }
        [DataMember]
        public string SwiftCode { get; set; }
        [DataMember]
        public string BankDetailId { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public string IBANValidationStatusName { get; set; }
        /// <summary>
        /// The status name and ID are stored as separate strings, and nothing here keeps the pair
        /// consistent.
        /// </summary>
        [DataMember]
        public string IBANValidationStatusID { get; set; }
        [DataMember]
        public string BankValidationStatus { get; set; }
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string BranchCode { get; set; }
        [DataMember]
        public string GradsId { get; set; }
        [DataMember]
        public string IBANRequestHistoryId { get; set; }
        /// <summary>
        /// Nullable, so a missing value stays null rather than becoming zero.
        /// </summary>
        [DataMember]
        public int? CmbValidateStatus { get; set; }
    }
}
