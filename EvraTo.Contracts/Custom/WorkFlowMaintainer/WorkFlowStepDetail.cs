/*
 * Describes one workflow step by its number and status, with its roles in RoleList.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkFlowMaintainer
{
    [DataContract]
    public class WorkFlowStepDetail
    {
        [DataMember]
        public int StatusStepNo { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public string WalId { get; set; }
        /// <summary>
        /// RoleList is never initialised, so it stays null until it is set or deserialised with
        /// content.
        /// </summary>
        [DataMember]
        public List<WorkFlowRoleDetail> RoleList { get; set; }
    }
}
