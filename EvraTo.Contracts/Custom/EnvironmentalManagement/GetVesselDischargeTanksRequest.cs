/*
 * Asks for a vessel's discharge tanks of a given bunker oil type; IsToTank is a plain bool that
 * defaults to false when omitted.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class GetVesselDischargeTanksRequest
    {
        [DataMember]
        public bool IsToTank { get; set; }
        [DataMember]
        public VesselBunkerOilType TankType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
