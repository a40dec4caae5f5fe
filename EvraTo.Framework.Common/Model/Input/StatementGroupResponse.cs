/*
 * Carries a data-contract result with a success flag, a message and a statement id, and holds no
 * logic of its own.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Input
{
    [DataContract]
    public class StatementGroupResponse
    {
        [DataMember]
        public bool IsSuccess { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string StatementId { get; set; }
    }
}
