/*
 * Carries per-vessel risk data: vesId, vesselname and vesWetDry strings, pscriskclr and
 * vettingriskclr ints, a nullable VettingNoGo and four int scores. Member names keep their mixed
 * casing on the wire, so renaming any of them changes the contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Analysis
{
    [DataContract]
    public class InspRisk
    {
        [DataMember]
        public string vesId { get; set; }
        [DataMember]
        public string vesselname { get; set; }
        [DataMember]
        public string vesWetDry { get; set; }
        [DataMember]
        public int pscriskclr { get; set; }
        [DataMember]
        public int vettingriskclr { get; set; }
        [DataMember]
        public bool? VettingNoGo { get; set; }
        [DataMember]
        public int RiskScore { get; set; }
        [DataMember]
        public int CertScore { get; set; }
        [DataMember]
        public int PortScore { get; set; }
        [DataMember]
        public int UnderfundedScore { get; set; }
    }
}
