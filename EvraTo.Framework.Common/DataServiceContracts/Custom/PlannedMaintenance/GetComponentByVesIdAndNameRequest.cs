/*
 * Request to find a component by its name within the vessel given by VesselId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetComponentByVesIdAndNameRequest
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
