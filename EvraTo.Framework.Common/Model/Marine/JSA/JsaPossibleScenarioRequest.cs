/*
 * Serializable request carrying a job id and a role id as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.JSA
{
    [DataContract]
    public class JsaPossibleScenarioRequest
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string RoleId { get; set; }
    }
}
