/*
 * Returns one security role with its startup module id and name and two vessel flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class SecRoleResponse
    {
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string StartupModuleIdentifier { get; set; }
        [DataMember]
        public string StartupModuleName { get; set; }
        /// <summary>
        /// Both vessel flags are nullable bools, so null, true and false are distinct outcomes.
        /// </summary>
        [DataMember]
        public bool? ApplicableForVessel { get; set; }
        [DataMember]
        public bool? DefaultRoleForVessel { get; set; }
    }
}
