/*
 * Top level of a form's question tree: a section tied to a form by AfmId, holding
 * AppraisalItemQuestion entries that in turn hold AppraisalItemDetail choices.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class AppraisalItemSection
    {
        [DataMember]
        public string AihId { get; set; }
        [DataMember]
        public string AfmId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string KnowledgeDescription { get; set; }
        [DataMember]
        public string SkillDescription { get; set; }
        [DataMember]
        public List<AppraisalItemQuestion> AppraisalItemQuestionList { get; set; }
        [DataMember]
        public int? SortOrder { get; set; }
        /// <summary>
        /// Setting IsDeleted does not remove the section from any list holding it; readers see the
        /// flag, not a removal.
        /// </summary>
        [DataMember]
        public bool? IsDeleted { get; set; }
    }
}
