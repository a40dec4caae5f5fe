/*
 * Request contract sending a vessel id, a list of area authority approval records, and the
 * approver's CrwId, CrwIdTp, rank, role and user ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWAwaitingAreaAuthorityApprovalRequest
    {
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// Reuses the response model type as the request payload, so any change to
        /// COWAwaitingAreaAuthorityApprovalResponse also changes this request.
        /// </summary>
        [DataMember]
        public List<COWAwaitingAreaAuthorityApprovalResponse> AreaAuthorityApprovalDetail { get; set; }
        [DataMember]
        public string ApprovedByCrwId { get; set; }
        [DataMember]
        public string ApprovedByCrwIdTp { get; set; }
        [DataMember]
        public string ApprovedByRnkId { get; set; }
        [DataMember]
        public string ApprovedByRoleId { get; set; }
        [DataMember]
        public string ApprovedByUsrId { get; set; }
    }
}
