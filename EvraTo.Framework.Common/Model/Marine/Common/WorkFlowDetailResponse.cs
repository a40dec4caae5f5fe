/*
 * Returns a workflow detail that consists only of a role name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class WorkFlowDetailResponse
    {
        [DataMember]
        public string RoleName { get; set; }
    }
}
