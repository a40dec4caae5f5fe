/*
 * Asks for the parameters of a task, identified by task id, task template id, fuel source and
 * grade.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CBMTaskParameterRequest
    {
        [DataMember]
        public string FuelSourceId { get; set; }
        [DataMember]
        public string GradeId { get; set; }
        [DataMember]
        public string TaskId { get; set; }
        [DataMember]
        public string TaskTemplateId { get; set; }
    }
}
