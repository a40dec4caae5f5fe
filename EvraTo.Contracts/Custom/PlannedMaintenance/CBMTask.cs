/*
 * Describes one task by its CbtId, a name, a description and a TemplateId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CBMTask
    {
        [DataMember]
        public string CbtId { get; set; }
        [DataMember]
        public string TaskName { get; set; }
        [DataMember]
        public string TaskDescription { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
    }
}
