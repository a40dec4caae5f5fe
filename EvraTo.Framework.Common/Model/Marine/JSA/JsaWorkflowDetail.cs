/*
 * Serializable pair of a role name and role id, used as the list element in
 * JsaPossibleScenarioResponse.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.JSA
{
    [DataContract]
    public class JsaWorkflowDetail
    {
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string RoleId { get; set; }
    }
}
