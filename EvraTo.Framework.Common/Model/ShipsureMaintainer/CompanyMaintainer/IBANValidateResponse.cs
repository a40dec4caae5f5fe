/*
 * Returns the outcome of an IBAN check: a status id and text, lists of failure messages and SEPA
 * schema results, a request history id, and the bank name, address, city, zip, country and account
 * number. Both lists stay null when the service leaves them out, so check for null before
 * iterating.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class IBANValidateResponse
    {
        [DataMember]
        public List<IBANReqFailedMessage> IBANReqFailedMessage { get; set; }
        [DataMember]
        public string CountryOnly { get; set; }
        [DataMember]
        public string IBANRequestHistoryId { get; set; }
        [DataMember]
        public List<IBANSEPASchema> IBANSEPASchemas { get; set; }
        [DataMember]
        public string IBANValidationStatusID { get; set; }
        [DataMember]
        public string AccountNo { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string BankName { get; set; }
        [DataMember]
        public string City { get; set; }
        [DataMember]
        public string IBANValidationStatus { get; set; }
        [DataMember]
        public string Zip { get; set; }
    }
}
