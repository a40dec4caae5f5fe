/*
 * Description of a library job with its interval settings. ApproverRequired and IsCritical are
 * nullable bools, so an unknown value stays distinct from false.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PMSLibrary
{
    [DataContract]
    public class GenericJobDescriptionResponse
    {
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public bool? ApproverRequired { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string JobDescriptionId { get; set; }
        [DataMember]
        public string JobGuidelineTemplateId { get; set; }
        [DataMember]
        public string JobGuidelineTemplateText { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobIntervalType { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        /// <summary>
        /// Element type comes fully qualified from the PlannedMaintenance contracts. It must be
        /// serializable by the same serializer for this list to go out, and the list arrives null
        /// when omitted.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.PlannedMaintenance.JobIntervalValue> JobIntervalValues { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
    }
}
