/*
 * Serializable request for vessels not yet mapped to a tech fleet, keyed by DepId, fleet id and
 * office id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class GetUnMappedVesselsForTechFleetRequest
    {
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
    }
}
