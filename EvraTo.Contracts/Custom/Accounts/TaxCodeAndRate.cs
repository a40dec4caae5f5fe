/*
 * Gives a tax code with its description, a nullable rate, an effective date, a country name, a
 * second code string, and who entered it and when. EffectiveDate and EnteredOn are non-nullable,
 * so unset values become DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class TaxCodeAndRate
    {
        [DataMember]
        public string TaxCodeId { get; set; }
        [DataMember]
        public string TaxDescription { get; set; }
        [DataMember]
        public decimal? TaxRate { get; set; }
        [DataMember]
        public DateTime EffectiveDate { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string TaxCode { get; set; }
        [DataMember]
        public DateTime EnteredOn { get; set; }
        [DataMember]
        public string EnteredBy { get; set; }
    }
}
