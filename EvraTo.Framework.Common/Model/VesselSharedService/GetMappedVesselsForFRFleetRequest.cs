/*
 * Serializable request naming the fleet whose mapped vessels are wanted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class GetMappedVesselsForFRFleetRequest
    {
        [DataMember]
        public string FleetId { get; set; }
    }
}
