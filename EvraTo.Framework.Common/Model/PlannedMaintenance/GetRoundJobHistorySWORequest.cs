/*
 * Request holding two string identifiers, VesselId and WorkOrderHistoryId; both stay null unless
 * the caller sets them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.PlannedMaintenance
{
    [DataContract]
    public class GetRoundJobHistorySWORequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
    }
}
