/*
 * Holds one company bank account for transfer as a data contract. It carries the currency, account
 * number, bank name and address parts, country, beneficiary, sort and SWIFT codes, descriptive
 * notes, and a flag marking the default bank.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class CompanyBankDetails
    {
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string AccountNo { get; set; }
        [DataMember]
        public string BankName { get; set; }
        [DataMember]
        public string BadId { get; set; }
        [DataMember]
        public string BankAddress { get; set; }
        [DataMember]
        public string BankTown { get; set; }
        [DataMember]
        public string BankPostCode { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string Note { get; set; }
        [DataMember]
        public string Beneficiary { get; set; }
        [DataMember]
        public string SortCode { get; set; }
        [DataMember]
        public string SwiftCode { get; set; }
        [DataMember]
        public string BankDesc { get; set; }
        [DataMember]
        public string PayFunctionDesc { get; set; }
        /// <summary>
        /// IsDefaultBank is a non-nullable bool, so an entry sent without it deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsDefaultBank { get; set; }
    }
}
