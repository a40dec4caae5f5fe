/*
 * Serializable pair of an AstId string and a nullable integer AstAccType, which is null when
 * unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccSourceTypeResponse
    {
        [DataMember]
        public string AstId { get; set; }
        [DataMember]
        public int? AstAccType { get; set; }
    }
}
