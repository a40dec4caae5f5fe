/*
 * Records the analysis and conclusion text of an investigation against one Dwo record on a vessel.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class DefectInvestigationFinding
    {
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string InvestigationAnalysis { get; set; }
        [DataMember]
        public string InvestigationConclusion { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
