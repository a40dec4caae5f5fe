/*
 * Submits a closure with its attribute values and ids for the vessel, user, role, rank and crew.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWClosureRequest
    {
        /// <summary>
        /// The element type comes from a framework model namespace, so it must itself be
        /// serializable by the data contract serializer for this request to go over the wire.
        /// </summary>
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.WorkPlanning.WorkPlanningAttributeValueResponse> AttributeValues { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
