/*
 * One entry of a currency's rate history, with the rate, effective date and authorisation flag. It
 * also records who created and who authorised the entry, in which role and when. Rate is a
 * non-nullable decimal and reads 0 when absent. The dates and IsRateAuthorised are nullable, so
 * they can stay null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class CurrencyHistoryPreview
    {
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public decimal Rate { get; set; }
        [DataMember]
        public DateTime? EffectiveDate { get; set; }
        [DataMember]
        public bool? IsRateAuthorised { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string CreatorRole { get; set; }
        [DataMember]
        public string AuthorisedBy { get; set; }
        [DataMember]
        public DateTime? AuthorisedOn { get; set; }
        [DataMember]
        public string AuthoriserRole { get; set; }
    }
}
