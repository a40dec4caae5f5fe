/*
 * Asks for navigation data for one DwoId on one vessel.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectNavigationParameterRequest
    {
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
