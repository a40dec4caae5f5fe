/*
 * Carries a Result list of CrewApprovalPermission entries and an ErrorMessage string, and either
 * one can be null independently of the other.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewFly2c
{
    [DataContract]
    public class CheckCrewApprovalPermissionResponse
    {
        [DataMember]
        public List<CrewApprovalPermission> Result { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
