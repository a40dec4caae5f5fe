using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class CompanyDetails
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public string CmpAddr { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public CountryDetails Country { get; set; }
        [DataMember]
        public string CmpAuxiliaryCode { get; set; }
        [DataMember]
        public string CmpAlternateCode { get; set; }
        [DataMember]
        public List<CmpcurrDetails> Cmpcurrs { get; set; }
    }
}
