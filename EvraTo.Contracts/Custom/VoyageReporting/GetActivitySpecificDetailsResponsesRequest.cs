/*
 * Asks for activity-specific details of PosId on VesId, naming the wanted VoyageSpecificsType
 * values in SpecisicList. A null list differs from an empty one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.VesselManagement.Aid;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class GetActivitySpecificDetailsResponsesRequest
    {
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public List<VoyageSpecificsType> SpecisicList { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
