/*
 * Carries a vessel's template assignment, by IssId, TplId and VesselId, with an optional start and
 * end date and the section tree in SectionDetail.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.InspectionComponent
{
    [DataContract]
    public class VesselInspectionTemplateDetail
    {
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string IssId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string TplId { get; set; }
        /// <summary>
        /// Null when absent; each entry may hold further entries in ChildSectionDetail.
        /// </summary>
        [DataMember]
        public List<VesselInspectionTemplateSectionDetail> SectionDetail { get; set; }
    }
}
