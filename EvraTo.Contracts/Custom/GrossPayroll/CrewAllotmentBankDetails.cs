/*
 * Carries one crew allotment's beneficiary bank details: sort, SWIFT and IBAN codes, account name
 * and number, bank name, branch and address lines, city and postal code. It also holds beneficiary
 * and wage amounts with their currency identifiers, and invoice state.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewAllotmentBankDetails
    {
        /// <summary>
        /// PpoCancelled and PtaCancelled are plain bools, so they read false unless the sender sets
        /// them.
        /// </summary>
        [DataMember]
        public bool PpoCancelled { get; set; }
        [DataMember]
        public bool PtaCancelled { get; set; }
        [DataMember]
        public string Pta_ID { get; set; }
        [DataMember]
        public string SortCode { get; set; }
        [DataMember]
        public string SwiftCode { get; set; }
        [DataMember]
        public string BnfAccountNumber { get; set; }
        [DataMember]
        public string BnfCurId { get; set; }
        /// <summary>
        /// BnfAmount and WageAmount are nullable decimals, each paired with the currency identifier
        /// just before it.
        /// </summary>
        [DataMember]
        public decimal? BnfAmount { get; set; }
        [DataMember]
        public string WageCurId { get; set; }
        [DataMember]
        public decimal? WageAmount { get; set; }
        [DataMember]
        public string IBANCode { get; set; }
        [DataMember]
        public string BnfAccountName { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string BankName { get; set; }
        [DataMember]
        public string BankBranch { get; set; }
        [DataMember]
        public string BankAddressLine1 { get; set; }
        [DataMember]
        public string BankAddressLine2 { get; set; }
        [DataMember]
        public string BankAddressLine3 { get; set; }
        [DataMember]
        public string BankAddressLine4 { get; set; }
        [DataMember]
        public string City { get; set; }
        [DataMember]
        public string PostalCode { get; set; }
        /// <summary>
        /// A plain int status code that reads 0 when not set; this contract does not define what
        /// each value means.
        /// </summary>
        [DataMember]
        public int InvoiceStatus { get; set; }
        [DataMember]
        public bool IsInvoiceCreated { get; set; }
    }
}
