/*
 * Summarises a job for preview: name, description and guideline template as text, criticality and
 * approval flags, and a list of mapped components using MappedComponentDetail from the
 * PlannedMaintenance contracts.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectJobPreview
    {
        [DataMember]
        public List<MappedComponentDetail> MappedComponentDetail { get; set; }
        /// <summary>
        /// JobDescription here is a plain string, not the JobDescription type that HDMWorkOrder
        /// uses.
        /// </summary>
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public bool IsHODApproverRequired { get; set; }
        [DataMember]
        public bool IsOfficeApproverRequired { get; set; }
        [DataMember]
        public string JobGuidelineTemplate { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string HjbId { get; set; }
    }
}
