/*
 * Identifies the Rentevia detail and the vessel whose change-over hours are being requested.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class GetChangeOverHoursDetailRequest
    {
        [DataMember]
        public string RenteviaDetailId { get; set; }
        [DataMember]
        public string VesselID { get; set; }
    }
}
