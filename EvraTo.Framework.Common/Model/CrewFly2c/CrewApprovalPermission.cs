/*
 * Single HasApprovalAccess flag, which deserializes as false when the member is absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewFly2c
{
    [DataContract]
    public class CrewApprovalPermission
    {
        [DataMember]
        public bool HasApprovalAccess { get; set; }
    }
}
