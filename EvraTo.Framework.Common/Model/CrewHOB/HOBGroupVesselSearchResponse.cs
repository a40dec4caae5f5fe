/*
 * One vessel row from a HOB group vessel search, made of the CrewPoolId, VesselId and VesselName
 * strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class HOBGroupVesselSearchResponse
    {
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
