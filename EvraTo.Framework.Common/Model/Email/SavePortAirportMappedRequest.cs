/*
 * Carries one port id and a list of MappedAirportDetailsRequest items as a data contract; the list
 * member shares its item type's name and is null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Email
{
    [DataContract]
    public class SavePortAirportMappedRequest
    {
        [DataMember]
        public List<MappedAirportDetailsRequest> MappedAirportDetailsRequest { get; set; }
        [DataMember]
        public string PortId { get; set; }
    }
}
