/*
 * Request for audit log entries, scoped by vessel id and VdcId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignAuditLogRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VdcId { get; set; }
    }
}
