/*
 * Carries a single AldId string as a serializable contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.AlertMaintainer
{
    [DataContract]
    public class AnswerAdditionalDetail
    {
        [DataMember]
        public string AldId { get; set; }
    }
}
