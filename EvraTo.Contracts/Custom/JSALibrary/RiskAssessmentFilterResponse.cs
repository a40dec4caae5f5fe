/*
 * Returns one summarized risk assessment row as serializable data: its id, an int reference,
 * updated site, activity, system area, a risk count, a residual risk string and an IsExpandable
 * flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JSALibrary
{
    [DataContract]
    public class RiskAssessmentFilterResponse
    {
        [DataMember]
        public string RagId { get; set; }
        [DataMember]
        public int RagRef { get; set; }
        [DataMember]
        public string RagUpdatedSite { get; set; }
        [DataMember]
        public string RagActivity { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaDescription { get; set; }
        [DataMember]
        public int RiskCount { get; set; }
        [DataMember]
        public string RagResidualRisk { get; set; }
        [DataMember]
        public bool IsExpandable { get; set; }
    }
}
