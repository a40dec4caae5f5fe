using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.Maintainer
{
    [DataContract]
    public class VesselCurrentFleetDetails
    {
        [DataMember]
        public string FleetId { get; set; }
    }
}
