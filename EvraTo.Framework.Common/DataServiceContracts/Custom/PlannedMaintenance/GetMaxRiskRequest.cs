/*
 * Request for a maximum risk value for one source on one vessel, with MlaIdSource sent alongside
 * SourceId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetMaxRiskRequest
    {
        [DataMember]
        public string MlaIdSource { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
