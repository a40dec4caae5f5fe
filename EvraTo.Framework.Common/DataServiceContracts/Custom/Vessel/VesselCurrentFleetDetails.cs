/*
 * Carries only a FleetId string, which is null when not supplied.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Vessel
{
    [DataContract]
    public class VesselCurrentFleetDetails
    {
        [DataMember]
        public string FleetId { get; set; }
    }
}
