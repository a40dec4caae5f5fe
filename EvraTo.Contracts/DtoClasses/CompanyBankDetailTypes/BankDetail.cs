/*
 * Data contract holding the fields of one bank account: names, address, codes, IBAN and validation
 * values, plus a nested Country object. Every scalar member is a string, so values such as sort
 * codes and IBANs keep their exact characters, including leading zeros. Nothing here checks their
 * format.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.CompanyBankDetailTypes.BankDetailTypes;

namespace EvraTo.Contracts.DtoClasses.CompanyBankDetailTypes
{
    [DataContract]
    public class BankDetail
    {
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string BankDetailId { get; set; }
        [DataMember]
        public string BankName { get; set; }
        [DataMember]
        public string BankValidationStatus { get; set; }
        [DataMember]
        public string Beneficiary { get; set; }
        /// <summary>
        /// Country carries only CountryName and is separate from the CountryCode string beside it;
        /// the class does not keep the two consistent.
        /// </summary>
        [DataMember]
        public Country Country { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public string CurrencyCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// The IBAN history and status ids are strings, and IBANValidationStatusName sits beside
        /// its id with nothing here tying the two together.
        /// </summary>
        [DataMember]
        public string IBANRequestHistoryId { get; set; }
        [DataMember]
        public string IBANValidationStatusID { get; set; }
        [DataMember]
        public string IBANValidationStatusName { get; set; }
        [DataMember]
        public string Iban { get; set; }
        [DataMember]
        public string PostCode { get; set; }
        [DataMember]
        public string SortCode { get; set; }
        [DataMember]
        public string SwiftCode { get; set; }
        [DataMember]
        public string Town { get; set; }
    }
}
