/*
 * Describes one bank account mapped to a company: beneficiary and bank details, address, currency
 * and country, and the linked chart detail and description. Every member is a string except Type,
 * which is int?.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class MappedBankAccountsMain
    {
        [DataMember]
        public string AccountCompanyId { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string BadId { get; set; }
        [DataMember]
        public string BankPaymentId { get; set; }
        [DataMember]
        public string BenificiaryAccountNumber { get; set; }
        [DataMember]
        public string BenificiaryName { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Iban, SortCode, SwiftCode and BranchCode are stored as plain strings with no format
        /// check, so any text, including null or empty, passes through unchanged.
        /// </summary>
        [DataMember]
        public string Iban { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string OtherDetails { get; set; }
        [DataMember]
        public string PostCode { get; set; }
        [DataMember]
        public string SortCode { get; set; }
        [DataMember]
        public string State { get; set; }
        [DataMember]
        public string SwiftCode { get; set; }
        [DataMember]
        public string Town { get; set; }
        /// <summary>
        /// Type is int?, so null and 0 are distinct states; the class gives no meaning to its
        /// values.
        /// </summary>
        [DataMember]
        public int? Type { get; set; }
        [DataMember]
        public string ChartDescription { get; set; }
        [DataMember]
        public string ChartDetailId { get; set; }
        [DataMember]
        public string BranchCode { get; set; }
        [DataMember]
        public string ClientAccId { get; set; }
    }
}
