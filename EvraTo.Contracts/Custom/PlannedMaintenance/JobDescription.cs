/*
 * Pairs a job description with its guideline template id and text, plus its own PjdId, as a
 * serializable data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class JobDescription
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string PgtId { get; set; }
        [DataMember]
        public string GuidelineText { get; set; }
        [DataMember]
        public string PjdId { get; set; }
    }
}
