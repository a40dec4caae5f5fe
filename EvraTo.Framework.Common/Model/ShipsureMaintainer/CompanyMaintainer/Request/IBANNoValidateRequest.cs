/*
 * Sends one IBAN for checking, along with the source table and the matched id the request came
 * from.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class IBANNoValidateRequest
    {
        [DataMember]
        public string IBANNo { get; set; }
        [DataMember]
        public string RequestSourceTable { get; set; }
        [DataMember]
        public string RequestSourceMatchedId { get; set; }
    }
}
