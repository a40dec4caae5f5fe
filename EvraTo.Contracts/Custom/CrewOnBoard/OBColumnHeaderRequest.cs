/*
 * Requests column headers for one vessel identified by VesselId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBColumnHeaderRequest
    {
        [DataMember]
        public string VesselId { get; set; }
    }
}
