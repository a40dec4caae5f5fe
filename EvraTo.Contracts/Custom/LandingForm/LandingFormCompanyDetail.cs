/*
 * Holds one company's details for a landing form, tied to a vessel by VesId and to a form by
 * LfdId. It carries name, address, town, post code, country id, contact numbers and email, a
 * company type id and a deletion flag. LandingFormDetail holds two of these, and
 * LandingFormCompanyDetailRequest holds a list.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class LandingFormCompanyDetail
    {
        [DataMember]
        public string LfcId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public string LfcName { get; set; }
        [DataMember]
        public string LfcAddr { get; set; }
        [DataMember]
        public string LfcTown { get; set; }
        [DataMember]
        public string LfcPostCode { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string LfcEmail { get; set; }
        [DataMember]
        public string LfcTelephone { get; set; }
        [DataMember]
        public string LfcMobile { get; set; }
        [DataMember]
        public string LfcFax { get; set; }
        [DataMember]
        public string MlaIdCompanyType { get; set; }
        [DataMember]
        public bool LfcDeleted { get; set; }
    }
}
