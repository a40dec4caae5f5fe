/*
 * Request for pending freight order details, with VesselId as its only member.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetPendingFreightOrderDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
    }
}
