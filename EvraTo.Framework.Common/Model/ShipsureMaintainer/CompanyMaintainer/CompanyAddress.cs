/*
 * Carries a company's name, postal address, telephone, e-mail and VAT number, all as strings. Any
 * of them may be null when not sent, and none is checked for format here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class CompanyAddress
    {
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public string CmpAddress { get; set; }
        [DataMember]
        public string CmpTown { get; set; }
        [DataMember]
        public string CmpPostCode { get; set; }
        [DataMember]
        public string CmpState { get; set; }
        [DataMember]
        public string CmpCountry { get; set; }
        [DataMember]
        public string CmpTelephone { get; set; }
        [DataMember]
        public string CmpEmail { get; set; }
        [DataMember]
        public string CmpVATNumber { get; set; }
    }
}
