/*
 * Holds one flag saying whether a question's answer is mandatory.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Vessels.SMS
{
    [DataContract]
    public class QuestionAdditionalDetail
    {
        [DataMember]
        public bool IsAnswerMandatory { get; set; }
    }
}
