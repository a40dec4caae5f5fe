/*
 * Requests pending permit approval details for one vessel, identified by VesselId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class COWPendingPermitApprovalDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
    }
}
