/*
 * Carries one symptom with its description and comment, plus a PwhId member, a name also used in
 * WorkOrderHistoryDocument and the compare contracts.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderSymptomDetail
    {
        [DataMember]
        public string PwsId { get; set; }
        [DataMember]
        public string SymptomDescription { get; set; }
        [DataMember]
        public string SymptomComment { get; set; }
        [DataMember]
        public string PwhId { get; set; }
    }
}
