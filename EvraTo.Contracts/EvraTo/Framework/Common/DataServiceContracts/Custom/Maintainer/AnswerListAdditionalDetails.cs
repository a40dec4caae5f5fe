/*
 * Holds two nullable flags, so each can be true, false or absent instead of defaulting to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer
{
    [DataContract]
    public class AnswerListAdditionalDetails
    {
        [DataMember]
        public bool? IsAttachmentRequired { get; set; }
        [DataMember]
        public bool? IsCommentRequired { get; set; }
    }
}
