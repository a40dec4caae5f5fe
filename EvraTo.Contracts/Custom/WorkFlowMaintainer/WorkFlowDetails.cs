/*
 * Describes one workflow as a data contract. All its members are strings: id, name, description,
 * module and template ids, and three parameter values.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkFlowMaintainer
{
    [DataContract]
    public class WorkFlowDetails
    {
        [DataMember]
        public string WorkFlowId { get; set; }
        [DataMember]
        public string WorkFlowName { get; set; }
        [DataMember]
        public string WorkFlowDescription { get; set; }
        [DataMember]
        public string ModuleId { get; set; }
        [DataMember]
        public string ParameterOneId { get; set; }
        [DataMember]
        public string ParameterTwoId { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string WalIdWorkflowModule { get; set; }
        /// <summary>
        /// This member is named Parameter3, unlike ParameterOneId and ParameterTwoId, and its
        /// serialized name keeps that spelling.
        /// </summary>
        [DataMember]
        public string Parameter3 { get; set; }
    }
}
