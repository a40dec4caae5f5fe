/*
 * Flat view of a form's header with one question title and description, reusing the AfmId,
 * FormName, Status, Version and VMSUrlLink names of AppraisalFormMaintainer but without its scale
 * list or audit fields.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class AppraisalMaintainerFormDetail
    {
        [DataMember]
        public string AfmId { get; set; }
        [DataMember]
        public string FormName { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public bool? IsDefault { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string VMSUrlLink { get; set; }
        [DataMember]
        public string QuestionsDesc { get; set; }
        [DataMember]
        public string QuestionsTitle { get; set; }
    }
}
