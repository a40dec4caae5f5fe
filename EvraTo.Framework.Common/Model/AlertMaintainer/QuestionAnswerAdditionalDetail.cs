/*
 * Carries two requirement flags, one for attachments and one for comments, each false when not
 * sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.AlertMaintainer
{
    [DataContract]
    public class QuestionAnswerAdditionalDetail
    {
        [DataMember]
        public bool IsAttachmentRequired { get; set; }
        [DataMember]
        public bool IsCommentRequired { get; set; }
    }
}
