/*
 * Returns one appraisal form in full as a data contract: its name, status, version, default flag
 * and AfmId. It also carries its comment headers, its tree of sections, questions and items, and
 * the question library entries mapped to it. Question title and description text and a VMSUrlLink
 * come with it. Each list is null unless the sender fills it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer
{
    [DataContract]
    public class AppraisalMaintainerFormDetailsResponse
    {
        [DataMember]
        public List<AppraisalCommentsHeadersResponse> AppraisalCommentsHeaderList { get; set; }
        [DataMember]
        public List<AppraisalItemSectionsResponse> AppraisalItemSectionList { get; set; }
        [DataMember]
        public List<QuestionLibraryToMapAppraisalFormsResponse> MappedQuestionLibrary { get; set; }
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string AfmId { get; set; }
        [DataMember]
        public bool? IsDefault { get; set; }
        [DataMember]
        public string QuestionsDesc { get; set; }
        [DataMember]
        public string QuestionsTitle { get; set; }
        [DataMember]
        public string VMSUrlLink { get; set; }
    }
}
