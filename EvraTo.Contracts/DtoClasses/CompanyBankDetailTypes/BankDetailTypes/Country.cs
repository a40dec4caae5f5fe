/*
 * Data contract carrying only a country name, nested inside BankDetail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CompanyBankDetailTypes.BankDetailTypes
{
    [DataContract]
    public class Country
    {
        [DataMember]
        public string CountryName { get; set; }
    }
}
