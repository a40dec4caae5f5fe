/*
 * Serializable symptom row holding a comment, a description, two string keys and an IsDeleted
 * flag. Both DefectReportWorkOrderSummary and PreviewReportedDefectWorkOrder list it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectReportWorkOrderSymptom
    {
        [DataMember]
        public string SymptomComment { get; set; }
        [DataMember]
        public string SymptomDescription { get; set; }
        [DataMember]
        public string DrwId { get; set; }
        [DataMember]
        public string PwsId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
