/*
 * Request contract with a vessel identifier and a VivId, both strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SpareSerialNumberDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VivId { get; set; }
    }
}
